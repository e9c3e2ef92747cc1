/*
 * Returns the sheet masters and detail lines for the iPad lookup as two separate lists.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Server.Model
{
    [Serializable]
    [DataContract]
    public class CatchSelectResponse
    {
        [DataMember]
        public List<t_im_sheet_master> master { get; set; }

        [DataMember]
        public List<t_im_sheet_detail> detail { get; set; }
    }
}
