/*
 * Holds one sale line for a flow number: the item, its selling and source price and the quantity,
 * all as data contract members.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.Serialization;
namespace Server.Model
{
    [Serializable]
    [DataContract]
    public class t_mp_saleflow
    {
        public t_mp_saleflow() { }             
        [DataMember]
        public string flow_no { get; set; }             
        [DataMember]
        public string item_no { get; set; }             
        [DataMember]
        public decimal price { get; set; }             
        [DataMember]
        public decimal real_qty { get; set; }             
        [DataMember]
        public string item_name { get; set; } 
        [DataMember]
        public decimal source_price { get; set; }

    }
}
