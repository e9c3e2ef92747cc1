/*
 * Describes one payment method: its pay_way code, pay_flag, pay_name, a decimal rate, and the
 * acc_flag and jf_flag strings.
 */
using System;
using System.Runtime.Serialization;
namespace Server.Model
{
    [DataContract]
    [Serializable]
    public class t_bd_payment_info
    {
        [DataMember]
        public string pay_way { get; set; }
        [DataMember]
        public string pay_flag { get; set; }
        [DataMember]
        public string pay_name { get; set; }
        /// <summary>
        /// rate is a decimal, and this type checks no range on it.
        /// </summary>
        [DataMember]
        public decimal rate { get; set; }
        [DataMember]
        public string acc_flag { get; set; }
        [DataMember]
        public string jf_flag { get; set; }
    }
}
