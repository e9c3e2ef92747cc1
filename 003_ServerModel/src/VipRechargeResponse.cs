/*
 * Recharge result: receipt number and time as strings, consumed and gifted amounts as decimals,
 * and the card's state as an embedded VipInfoResponse. Any change to that class changes this
 * message too.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model
{
    /// <summary>
    /// 会员充值回复信息
    /// </summary>
    [Serializable]
    [DataContract]
    public class VipRechargeResponse
    {
        /// <summary>
        /// 小票单号
        /// </summary>
        [DataMember]
        public string flow_no
        {
            get;
            set;
        }

        /// <summary>
        /// 交易时间
        /// </summary>
        [DataMember]
        public string oper_date
        {
            get;
            set;
        }

        /// <summary>
        /// 消费金额
        /// </summary>
        [DataMember]
        public decimal consum_amt
        {
            get;
            set;
        }

        /// <summary>
        /// 赠送金额
        /// </summary>
        [DataMember]
        public decimal real_amt
        {
            get;
            set;
        }

        /// <summary>
        /// 会员信息
        /// </summary>
        [DataMember]
        public VipInfoResponse vipInfo
        {
            // Null if the producer omits it, so check before reading card fields.
            get;
            set;
        }
    }
}
