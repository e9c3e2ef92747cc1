/*
 * Returns the sheet masters and a message; unlike the other approve responses, it carries no item
 * number.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Server.Model
{
    [Serializable]
    [DataContract]
    public class DoSheetApproveResponse
    {
        [DataMember]
        public List<t_im_sheet_master> Master { get; set; }

        [DataMember]
        public string message { get; set; }
    }
}
