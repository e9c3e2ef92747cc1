/*
 * Describes one sales staff entry for download: branch, id, name, status, duty and memo, plus the
 * return_rate and sale_duty_rate decimals.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model
{
    [DataContract]
    [Serializable]
    //导购员下载
    public class DownloadSaleManResponse
    {
        [DataMember]
        public string branch_no { get; set; }
        [DataMember]
        public string memo { get; set; }
        /// <summary>
        /// Both rates are decimals, and this type enforces no range on them.
        /// </summary>
        [DataMember]
        public decimal return_rate { get; set; }
        [DataMember]
        public string sale_duty { get; set; }
        [DataMember]
        public decimal sale_duty_rate { get; set; }
        [DataMember]
        public string sale_id { get; set; }
        [DataMember]
        public string sale_name { get; set; }
        [DataMember]
        public string sale_status { get; set; }
    }
}
