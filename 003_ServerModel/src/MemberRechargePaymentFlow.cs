using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Server.Model
{
    /// <summary>
    /// 会员充值交易结果
    /// </summary>
    [DataContract]
    [Serializable]
    public class MemberRechargePaymentFlow
    {
        /// <summary>
        /// 会员充值流水单
        /// -----------------------------------
        /// </summary>
        [DataMember]
        public string paymentCode { get; set; }

        /// <summary>
        /// 票据类型 0预算单 1POS卡签购单 2储值卡消费小票
        /// -----------------------------------
        /// </summary>
        [DataMember]
        public string voucherNo { get; set; }

        /// <summary>
        /// POS机 pos终端交易流水号 12位
        /// POS卡签购单POS机回传流水，用于手工撤单
        /// 储值卡代表购物卡的流水号
        /// -----------------------------------
        /// </summary>
        [DataMember]
        public string localTransNo { get; set; }
    }
}
