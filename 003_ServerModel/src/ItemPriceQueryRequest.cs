/*
 * Sends sale flow item rows together with a VipNo string and a VipAccNum decimal to ask for item
 * prices.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Server.Model.items_talrorex;

namespace Server.Model
{
    [DataContract]
    [Serializable]
    public class ItemPriceQueryRequest
    {
        [DataMember]
        public List<t_rm_saleflow> Items { get; set; }
        [DataMember]
        public string VipNo { get; set; }
        [DataMember]
        public decimal VipAccNum { get; set; }
    }
}
