/*
 * Bundles one sheet master, its detail lines and a sheet number into a single approve request.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Server.Model
{
    [Serializable]
    [DataContract]
    public class DoSheetApproveRequest
    {
        [DataMember]
        public t_im_sheet_master doMaster { get; set; }

        [DataMember]
        public List<t_im_sheet_detail> DoDetail { get; set; }

        [DataMember]
        public string sheet_no { get; set; }
    }
}
