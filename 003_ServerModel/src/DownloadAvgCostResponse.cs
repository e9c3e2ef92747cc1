/*
 * Returns the cost results as a list of the same sheet detail rows that the request uses.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Server.Model
{
    [DataContract]
    [Serializable]
    //商品成本下载
    public class DownloadAvgCostResponse
    {
        [DataMember]
        public List<t_im_sheet_detail> detail { get; set; }
    }
}
