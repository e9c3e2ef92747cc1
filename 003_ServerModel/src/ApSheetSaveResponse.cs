/*
 * Returns the saved sheet master together with a message string and an item number.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model
{
    [Serializable]
    [DataContract]
    public class ApSheetSaveResponse
    {
        [DataMember]
        public t_im_sheet_master ApMaster { get; set; }

        [DataMember]
        public string message { get; set; }

        [DataMember]
        public string item_no { get; set; }
    }
}
