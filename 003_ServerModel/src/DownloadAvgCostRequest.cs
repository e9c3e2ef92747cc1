/*
 * Sends a list of sheet detail rows together with three branch numbers (tobranch_no, frombranch_no
 * and loginbranch_no) to ask for item cost data.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Server.Model
{
    [DataContract]
    [Serializable]
    public class DownloadAvgCostRequest
    {
        [DataMember]
        public List<t_im_sheet_detail> detail { get; set; }
        [DataMember]
        public string tobranch_no { get; set; }
        [DataMember]
        public string frombranch_no { get; set; }
        [DataMember]
        public string loginbranch_no { get; set; }
    }
}
