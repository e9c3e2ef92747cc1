/*
 * Returns the sheet master after saving, plus a result, a message and an item number as plain
 * strings.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model
{
    [Serializable]
    [DataContract]
    public class DoSheetSaveResponse
    {
        [DataMember]
        public t_im_sheet_master doSheetMaster { get; set; }

        /// <summary>
        /// result is text, so any outcome codes are compared as strings.
        /// </summary>
        [DataMember]
        public string result { get; set; }

        [DataMember]
        public string message { get; set; }

        [DataMember]
        public string item_no { get; set; }
    }
}
