using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Server.Model
{
    /// <summary>
    /// GIFT卡信息请求实体
    /// </summary>
    [Serializable]//GIFT卡信息请求类
    [DataContractAttribute]
    public class GiftInfoResponse
    {
        /// <summary>
        /// 卡号
        /// </summary>
        [DataMember]
        public string gift_no { get; set; }
        /// <summary>
        /// 卡星级编号
        /// </summary>
        [DataMember]
        public string gift_id { get; set; }
        /// <summary>
        /// 卡类型
        /// </summary>
        [DataMember]
        public string gift_type { get; set; }
        /// <summary>
        /// 卡余额
        /// </summary>
        [DataMember]
        public decimal gift_money { get; set; }
        /// <summary>
        /// 开始日期
        /// </summary>
        [DataMember]
        public string begin_date { get; set; }
        /// <summary>
        /// 结束日期
        /// </summary>
        [DataMember]
        public string end_date { get; set; }
        /// <summary>
        /// 可用余额
        /// </summary>
        [DataMember]
        public decimal usable_money { get; set; }
    }
}
