/*
 * Returns a list of master rows, a message string and a single item_no string after a stock-count
 * approval.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Server.Model
{
    [DataContract]
    [Serializable]
    //移动盘点审核--修改状态+插入新库存(Json)
    public class DySheetApproveResponse
    {
        [DataMember]
        public List<t_im_sheet_master> Master { get; set; }
        [DataMember]
        public string message { get; set; }
        [DataMember]
        public string item_no { get; set; }
    }
}
