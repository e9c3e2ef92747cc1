using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Server.Model
{
    /// <summary>
    /// VIP卡积分换物请求类
    /// </summary>
    [Serializable]//VIP卡积分换物请求类
    [DataContractAttribute]
    public class VipInfoJfPayRequest
    {
        /// <summary>
        /// 卡号
        /// </summary>
        [DataMember]
        public string card_id { get; set; }
        /// <summary>
        /// 卡内号
        /// </summary>
        [DataMember]
        public string card_flowno { get; set; }
        /// <summary>
        /// 卡类型名称
        /// </summary>
        [DataMember]
        public string type_name { get; set; }
        /// <summary>
        /// 姓名
        /// </summary>
        [DataMember]
        public string vip_name { get; set; }
        /// <summary>
        /// 卡状态
        /// </summary>
        [DataMember]
        public string card_status { get; set; }
        /// <summary>
        /// 到期日
        /// </summary>
        [DataMember]
        public string vip_end_date { get; set; }
        /// <summary>
        /// 增加积分
        /// </summary>
        [DataMember]
        public decimal acc_num { get; set; }
        /// <summary>
        /// 减少积分
        /// </summary>
        [DataMember]
        public decimal dec_num { get; set; }
        /// <summary>
        /// 积分支付金额
        /// </summary>
        [DataMember]
        public decimal acc_pay_amt { get; set; }
        /// <summary>
        /// 积分支付扣除积分
        /// </summary>
        [DataMember]
        public decimal acc_pay_dec { get; set; }
        /// <summary>
        /// 是否允许积分换物
        /// </summary>
        [DataMember]
        public string acc_pay { get; set; }
    }
}
