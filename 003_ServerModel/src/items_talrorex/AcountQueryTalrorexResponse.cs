/*
 * Bundles one account query result: sale lines, payment lines, a single Point entry and a list of
 * top-up entries, all as data contract members.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Server.Model.items_talrorex
{
    /// <summary>
    /// 账务查询结果
    /// </summary>
    [DataContract]
    [Serializable]
    public class AcountQueryTalrorexResponse
    {
        /// <summary>
        /// 销售流水
        /// </summary>
        [DataMember]
        public List<t_rm_saleflow> Items
        {
            get;
            set;
        }

        /// <summary>
        /// 支付流水
        /// </summary>
        [DataMember]
        public List<t_rm_payflow> Paies
        {
            get;
            set;
        }

        /// <summary>
        /// 会员积分
        /// </summary>
        [DataMember]
        public t_rm_card_paylist Point
        {
            // Point is a single entry rather than a list, and like the lists it stays null unless
            // the service sets it.
            get;
            set;
        }

        /// <summary>
        /// 充值流水
        /// </summary>
        [DataMember]
        public List<t_rm_card_paylist> Savs
        {
            get;
            set;
        }
    }
}
