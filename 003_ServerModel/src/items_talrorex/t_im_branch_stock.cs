using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Server.Model.items_talrorex
{
    /// <summary>
    /// 门店商品库存表
    /// </summary>
    [Serializable]
    [DataContract]
    public class t_im_branch_stock
    {

        /// <summary>
        /// 商品编码
        /// </summary>
        [DataMember]
        public string item_no { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        [DataMember]
        public string item_name { get; set; }
        /// <summary>
        /// 规格
        /// </summary>
        [DataMember]
        public string item_size { get; set; }
        /// <summary>
        /// 计量单位
        /// </summary>
        [DataMember]
        public string unit_no { get; set; }
        /// <summary>
        /// 当前库存数量
        /// </summary>
        [DataMember]
        public decimal stock_qty { get; set; }


        /// <summary>
        /// 门店编码
        /// </summary>
        [DataMember]
        public string branch_no { get; set; }
    }
}
