/*
 * Carries one line of an order's sale flow, with customer contact and delivery fields, serialized
 * as a data contract. Prices, quantity and discount amounts are nullable, so an unfilled value
 * stays distinct from zero, while sale_money is a plain decimal that reads 0 when missing.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.Serialization;
namespace Server.Model
{
    [Serializable]
    [DataContract]
    public class t_rm_order_saleflow
    {
        public t_rm_order_saleflow() { }
        /// <summary>
        /// flow_id is a decimal here, whereas t_rm_saleflow keeps flow_id as a string, so copying
        /// between the two needs a conversion.
        /// </summary>
        [DataMember]
        public decimal flow_id { get; set; }             
        [DataMember]
        public string flow_no { get; set; }             
        [DataMember]
        public string branch_no { get; set; }             
        [DataMember]
        public string item_no { get; set; }             
        [DataMember]
        public decimal? source_price { get; set; }             
        [DataMember]
        public decimal? sale_price { get; set; }             
        [DataMember]
        public decimal? sale_qnty { get; set; }             
        [DataMember]
        public decimal sale_money { get; set; }             
        [DataMember]
        public string sell_way { get; set; }             
        [DataMember]
        public string oper_id { get; set; }             
        [DataMember]
        public string sale_man { get; set; }             
        [DataMember]
        public string counter_no { get; set; }             
        /// <summary>
        /// oper_date is a non-nullable DateTime, so a line without it holds DateTime.MinValue
        /// rather than null, unlike out_date, which is kept as text.
        /// </summary>
        [DataMember]
        public DateTime oper_date { get; set; }             
        [DataMember]
        public string remote_flag { get; set; }             
        [DataMember]
        public string shift_no { get; set; }             
        [DataMember]
        public string com_flag { get; set; }             
        [DataMember]
        public string spec_flag { get; set; }             
        [DataMember]
        public decimal? pref_amt { get; set; }             
        [DataMember]
        public decimal? in_price { get; set; }             
        [DataMember]
        public string cust_no { get; set; }             
        [DataMember]
        public string cust_name { get; set; }             
        [DataMember]
        public string cust_addr { get; set; }             
        [DataMember]
        public string cust_tel { get; set; }             
        /// <summary>
        /// order_amt sits on every line as a nullable decimal; nothing here keeps it equal across
        /// lines that share a flow_no.
        /// </summary>
        [DataMember]
        public decimal? order_amt { get; set; }             
        [DataMember]
        public string out_date { get; set; }             
        [DataMember]
        public string memo { get; set; }             
        [DataMember]
        public string other1 { get; set; }             
        [DataMember]
        public string g_branch_no { get; set; }        
    }
}
