/*
 * Carries a stock-count sheet's master row, its detail rows and a separate sheet_no string for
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
    public class DySheetApproveRequest
    {
        [DataMember]
        public t_im_sheet_master dyMaster { get; set; }
        [DataMember]
        public List<t_im_sheet_detail> DyDetail { get; set; }
        /// <summary>
        /// sheet_no is held apart from dyMaster, and nothing here checks that the two agree.
        /// </summary>
        [DataMember]
        public string sheet_no { get; set; }
    }
}
