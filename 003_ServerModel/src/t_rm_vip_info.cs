/*
 * Holds a member's card id, name, card type, contact numbers, sex and memo as a data contract;
 * birthday is free text, so no date parsing or check happens here.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.Serialization;
namespace Server.Model
{
    [DataContract]
    [Serializable]
    public class t_rm_vip_info
    {
        public t_rm_vip_info() { }
        [DataMember]
        public string card_id { get; set; }             
        [DataMember]
        public string vip_name { get; set; }             
        [DataMember]
        public string card_type { get; set; }             
        [DataMember]
        public string mobile { get; set; }             
        [DataMember]
        public string vip_tel { get; set; }             
        [DataMember]
        public string birthday { get; set; }             
        [DataMember]
        public string vip_sex { get; set; }             
        [DataMember]
        public string memo { get; set; }                   
    }
}
