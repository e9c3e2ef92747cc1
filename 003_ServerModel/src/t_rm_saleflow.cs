/*
 * Carries one line of a sale flow with its prices, discounts, member card, promotion and points
 * fields, serialized as a data contract. It has no constructor, Equals or Clone of its own, so
 * rows compare by reference and copies must be built field by field. Most money and rate values
 * are nullable decimals, and C# lifted arithmetic on them gives null whenever either side is null.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.Serialization;
namespace Server.Model
{
    [DataContract]
    [Serializable]
    public class t_rm_saleflow
    {
        [DataMember]
        public string dpfm_type
        {
            get;
            set;
        }

        /// <summary>
        /// return_rate and jf_num are non-nullable, so they read 0 when not supplied, unlike the
        /// nullable rates further down.
        /// </summary>
        [DataMember]
        public Decimal return_rate
        {
            set;
            get;
        }

        [DataMember]
        public string jf_flag
        {
            set;
            get;
        }

        [DataMember]
        public decimal jf_num
        {
            set;
            get;
        }

        [DataMember]
        public string item_clsNo
        {
            set;
            get;
        }

        [DataMember]
        public string item_brandNo
        {
            set;
            get;
        }
        /// <summary>
        /// com_no and flow_id are strings here, while t_rm_payflow and t_rm_order_saleflow hold
        /// fields of the same names as decimals.
        /// </summary>
        [DataMember]
        public string com_no { get; set; }
        [DataMember]
        public string flow_id { get; set; }
        [DataMember]
        public string flow_no { get; set; }
        [DataMember]
        public string branch_no { get; set; }
        [DataMember]
        public string item_no { get; set; }
        [DataMember]
        public Decimal? source_price { get; set; }
        [DataMember]
        public Decimal? sale_price { get; set; }
        [DataMember]
        public Decimal? cost_price { get; set; }
        [DataMember]
        public Decimal? sale_qnty { get; set; }
        [DataMember]
        public Decimal? sale_money { get; set; }
        [DataMember]
        public string sell_way { get; set; }
        [DataMember]
        public string oper_id { get; set; }
        [DataMember]
        public string sale_man { get; set; }
        [DataMember]
        public DateTime? oper_date { get; set; }
        [DataMember]
        public string shift_no { get; set; }
        [DataMember]
        public string com_flag { get; set; }
        [DataMember]
        public string spec_flag { get; set; }
        [DataMember]
        public Decimal? pref_amt { get; set; }
        [DataMember]
        public Decimal? in_price { get; set; }
        [DataMember]
        public Decimal? acc_num { get; set; }
        [DataMember]
        public Decimal? dec_rate { get; set; }
        [DataMember]
        public string card_id { get; set; }
        [DataMember]
        public string card_no { get; set; }
        /// <summary>
        /// pro_id has the same int? type as t_rm_protion_flow.pro_id, so the two compare directly,
        /// with null meaning no value.
        /// </summary>
        [DataMember]
        public int? pro_id { get; set; }

        [DataMember]
        public Decimal? clss_rate { get; set; }

        [DataMember]
        public Decimal? Brand_rate { get; set; }

        [DataMember]
        public Decimal? sale_rate { get; set; }

        [DataMember]
        public Decimal? sale_duty_rate { get; set; }

        [DataMember]
        public string plan_no { get; set; }
        [DataMember]
        public string serials_no { get; set; }  

    }
}
