/*
 * Data contracts for promoted goods, payment methods and a member card lookup result, with no
 * behavior of their own. Every property carries DataMember, so all of them cross the data-contract
 * boundary. Dates travel as strings, so their format is set by whatever code fills and reads them.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Server.Model.items_talrorex
{
    /// <summary>
    ///促销商品数据传输类
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class VIPGood
    {
        [DataMember]
        public string vg_no { get; set; }
        [DataMember]
        public string item_name { get; set; }
        /// <summary>
        /// A whole number, while vg_vip_num below is decimal, so only the latter can hold a
        /// fractional value.
        /// </summary>
        [DataMember]
        public int vg_num { get; set; }
        [DataMember]
        public decimal vg_vip_num { get; set; }
        [DataMember]
        public string vg_branch_no { get; set; }
        /// <summary>
        /// Begin and end dates are plain strings, and nothing here checks their format or that
        /// vg_bdate comes before vg_edate.
        /// </summary>
        [DataMember]
        public string vg_bdate { get; set; }
        [DataMember]
        public string vg_edate { get; set; }
    }
    /// <summary>
    /// 交款单数据传输类
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class t_bd_payment_info
    {

        [DataMember]
        public string pay_way { get; set; }
        [DataMember]
        public string pay_flag { get; set; }
        [DataMember]
        public string pay_name { get; set; }
        /// <summary>
        /// Decimal, so the rate is stored exactly; no range is enforced here.
        /// </summary>
        [DataMember]
        public decimal rate { get; set; }
        [DataMember]
        public decimal default_amt { get; set; }
        [DataMember]
        public string pay_memo { get; set; }
        [DataMember]
        public string other_flag { get; set; }
       
    }
    [Serializable]
    [DataContractAttribute]
    public class MemberQueryResponse
    {
        [DataMember]
        public string card_id { get; set; }
        [DataMember]
        public string vip_name { get; set; }
        [DataMember]
        public string card_type { get; set; }
        [DataMember]
        public string birthday { get; set; }
        /// <summary>
        /// This and tot_accnum are decimal, so fractional values survive the round trip.
        /// </summary>
        [DataMember]
        public decimal vip_accnum { get; set; }
        [DataMember]
        public decimal tot_accnum { get; set; }
        [DataMember]
        public decimal residual_amt { get; set; }
        [DataMember]
        public string card_status { get; set; }
        [DataMember]
        public string saving_flag { get; set; }
        [DataMember]
        public string acc_flag { get; set; }
        [DataMember]
        public string password { get; set; }
        [DataMember]
        public string vip_tel { get; set; }
        [DataMember]
        public string mobile { get; set; }
        [DataMember]
        public string vip_sex { get; set; }
        [DataMember]
        public string memo { get; set; }
        [DataMember]
        public string type_id { get; set; }
        [DataMember]
        public string vip_end_date { get; set; }
        [DataMember]
        public string sav_end_date { get; set; }

        /// <summary>
        /// A string like the other dates here, so comparing it with vip_end_date or sav_end_date
        /// means parsing them on the reader's side.
        /// </summary>
        [DataMember]
        public string datenow_formserver { get; set; }
    }
}
