/*
 * Records one member card top-up or spending entry with its amounts, operator and pay way,
 * serialized as a data contract.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.Serialization;
namespace Server.Model
{
    [DataContract]
    [Serializable]
    public class t_rm_vip_savelist
    {
        public t_rm_vip_savelist() { }          
        [DataMember]
        public string card_id { get; set; }             
        [DataMember]
        public string card_no { get; set; }             
        [DataMember]
        public string card_type { get; set; }             
        [DataMember]
        public string flow_no { get; set; }             
        /// <summary>
        /// consum_amt and real_amt are non-nullable decimals that read 0 when absent, and ope_date
        /// is a string. Its name differs from the oper_date used elsewhere, as payway differs from
        /// pay_way, so mapping code must match these names exactly.
        /// </summary>
        [DataMember]
        public decimal consum_amt { get; set; }             
        [DataMember]
        public string oper_des { get; set; }             
        [DataMember]
        public string oper_type { get; set; }             
        [DataMember]
        public string oper_id { get; set; }             
        [DataMember]
        public string ope_date { get; set; }             
        [DataMember]
        public decimal real_amt { get; set; }             
        [DataMember]
        public string memo { get; set; }             
        [DataMember]
        public string payway { get; set; }        
    }
}
