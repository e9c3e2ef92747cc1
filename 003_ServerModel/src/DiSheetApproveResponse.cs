/*
 * Returns the sheet masters, a message, an item number and a sheetmdno string; sheetmdno is extra
 * beyond the other approve responses.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Server.Model
{
    [Serializable]
    [DataContract]
    public class DiSheetApproveResponse
    {
        [DataMember]
        public List<t_im_sheet_master> Master { get; set; }

        [DataMember]
        public string message { get; set; }

        [DataMember]
        public string item_no { get; set; }

        [DataMember]
        public string sheetmdno { get; set; }
    }
}
