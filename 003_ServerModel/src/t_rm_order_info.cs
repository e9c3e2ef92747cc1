/*
 * Reports an order's status flag, pay way, amount and flow number; order_amt is nullable, and
 * isOrderStatus reads false when absent.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.Serialization;
namespace Server.Model
{
    [Serializable]
    [DataContract]
    public class t_rm_order_info
    {
        [DataMember]
        public bool isOrderStatus { get; set; }
        [DataMember]
        public string pay_way { get; set; }
        [DataMember]
        public decimal? order_amt { get; set; }
        [DataMember]
        public string order_flow_no { get; set; }
    }
}
