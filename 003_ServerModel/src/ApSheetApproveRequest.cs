/*
 * Bundles one sheet master, its detail lines and a sheet number into a single approve request
 * contract.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Server.Model
{
    [Serializable]
    [DataContract]
    public class ApSheetApproveRequest
    {
        [DataMember]
        public t_im_sheet_master ApMaster { get; set; }

        [DataMember]
        public List<t_im_sheet_detail> ApDetail { get; set; }

        [DataMember]
        public string sheet_no { get; set; }
    }
}
