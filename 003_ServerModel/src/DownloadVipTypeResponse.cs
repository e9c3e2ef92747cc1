/*
 * Describes one member type for download: its id and name, a sale way, a discount, and several
 * flag, amount and type fields, plus oper_id and oper_date.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model
{
    [DataContract]
    [Serializable]
    //会员类型信息下载
    public class DownloadVipTypeResponse
    {
        [DataMember]
        public string type_id { get; set; }
        [DataMember]
        public string type_name { get; set; }
        /// <summary>
        /// sale_way, saving_flag, price_type and item_flag are ints while acc_flag and card_type
        /// are strings, so a sender must give each flag in its own declared type.
        /// </summary>
        [DataMember]
        public int sale_way { get; set; }
        [DataMember]
        public decimal discount { get; set; }
        [DataMember]
        public string oper_id { get; set; }
        /// <summary>
        /// oper_date is a DateTime, unlike the string date fields in the request types, so the
        /// serializer writes it in its own date format rather than passing it through as text.
        /// </summary>
        [DataMember]
        public DateTime oper_date { get; set; }
        [DataMember]
        public string acc_flag { get; set; }
        [DataMember]
        public decimal acc_amt { get; set; }
        [DataMember]
        public decimal sale_amt { get; set; }
        [DataMember]
        public decimal limit_times { get; set; }
        [DataMember]
        public string card_type { get; set; }
        [DataMember]
        public string ic_type { get; set; }
        [DataMember]
        public int saving_flag { get; set; }
        [DataMember]
        public string memo { get; set; }
        [DataMember]
        public int price_type { get; set; }
        [DataMember]
        public int item_flag { get; set; }
        [DataMember]
        public decimal update_amt { get; set; }
        [DataMember]
        public decimal update_acc { get; set; }
    }
}
