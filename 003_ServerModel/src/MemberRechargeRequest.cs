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
    public class MemberRechargeRequest
    {
        /// <summary>
        /// 会员充值流水单
        /// -----------------------------------
        /// </summary>
        [DataMember]
        public string flow_no { get; set; }

        /// <summary>
        /// 会员号
        /// -----------------------------------
        /// </summary>
        [DataMember]
        public string as_vipNo { get; set; }

        /// <summary>
        /// 操作员
        /// -----------------------------------
        /// </summary>
        [DataMember]
        public string oper_id { get; set; }

        /// <summary>
        /// 充值门店
        /// -----------------------------------
        /// </summary>
        [DataMember]
        public string branch_no { get; set; }

        /// <summary>
        ///总充值金额
        /// -----------------------------------
        /// </summary>
        [DataMember]
        public decimal amount { get; set; }


        /// <summary>
        ///实付金额
        /// -----------------------------------
        /// </summary>
        [DataMember]
        public decimal real_amount { get; set; }

        /// <summary>
        ///付款方式
        /// </summary>
        [DataMember]
        public string pay_way { get; set; }


        /// <summary>
        ///付款流水信息
        /// </summary>
        [DataMember]
        public MemberRechargePaymentFlow paymentFlow { get; set; }

    }
}
