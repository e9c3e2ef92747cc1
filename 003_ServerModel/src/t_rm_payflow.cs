/*
 * Records one payment against a sale flow, with the card, member, currency and cashier details of
 * that payment, serialized as a data contract. Amounts and coin_rate are non-nullable decimals
 * that read 0 when absent, and oper_date reads DateTime.MinValue.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.Serialization;
namespace Server.Model
{
    [DataContract]
    [Serializable]
    public class t_rm_payflow
    {
        public t_rm_payflow() { }
        /// <summary>
        /// com_no and flow_id are decimals here, while t_rm_saleflow keeps both as strings, so
        /// matching a payment to its sale lines by these values needs a conversion.
        /// </summary>
        [DataMember]
        public decimal com_no { get; set; }             
        [DataMember]
        public decimal flow_id { get; set; }             
        [DataMember]
        public string flow_no { get; set; }             
        [DataMember]
        public decimal sale_amount { get; set; }             
        [DataMember]
        public string branch_no { get; set; }             
        [DataMember]
        public string pay_way { get; set; }             
        [DataMember]
        public string sell_way { get; set; }             
        [DataMember]
        public string card_no { get; set; }             
        [DataMember]
        public string card_id { get; set; }             
        [DataMember]
        public string vip_no { get; set; }             
        [DataMember]
        public string coin_no { get; set; }             
        /// <summary>
        /// coin_rate is stored beside sale_amount and pay_amount; this class converts nothing
        /// between them, so callers apply the rate themselves.
        /// </summary>
        [DataMember]
        public decimal coin_rate { get; set; }             
        [DataMember]
        public decimal pay_amount { get; set; }             
        [DataMember]
        public DateTime oper_date { get; set; }             
        [DataMember]
        public string oper_id { get; set; }             
        [DataMember]
        public string counter_no { get; set; }             
        [DataMember]
        public string sale_man { get; set; }             
        [DataMember]
        public string cashier_no { get; set; }             
        [DataMember]
        public string memo { get; set; }             
        [DataMember]
        public string voucher_no { get; set; }             
        [DataMember]
        public string shift_no { get; set; }             
        [DataMember]
        public string com_flag { get; set; }             
        [DataMember]
        public string remark { get; set; }
        [DataMember]
        public string randomNo { get; set; }
        [DataMember]
        public string pay_card
        {
            get;
            set;
        }

        [DataMember]
        public string jf_flag
        {
            get;
            set;
        }
    }
}
