using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Server.Model.items_talrorex
{
    /// <summary>
    /// 满赠信息
    /// </summary>
    [DataContract]
    [Serializable]
    public class VipAccQueryResponse
    {
        /// <summary>
        /// 会员卡号
        /// </summary>
        [DataMember]
        public string card_id { get; set; }
        /// <summary>
        /// 会员名称
        /// </summary>
        [DataMember]
        public string vip_name { get; set; }
        /// <summary>
        /// 积分
        /// </summary>
        [DataMember]
        public decimal vgf_vip_num { get; set; }
        /// <summary>
        /// 兑换日期
        /// </summary>
        [DataMember]
        public DateTime vgf_date { get; set; }
        /// <summary>
        /// 门店
        /// </summary>
        [DataMember]
        public string vgf_branch_no { get; set; }
        /// <summary>
        /// 商品编码
        /// </summary>
        [DataMember]
        public string vgf_item_no { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        [DataMember]
        public string item_subname { get; set; }
        /// <summary>
        /// 兑换价
        /// </summary>
        [DataMember]
        public decimal sale_price { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        [DataMember]
        public decimal vgf_item_num { get; set; }
        /// <summary>
        /// 员工卡号
        /// </summary>
        [DataMember]
        public string vgf_oper { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        [DataMember]
        public string memo { get; set; }
    }
}
