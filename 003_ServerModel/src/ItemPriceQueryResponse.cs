/*
 * Returns price query rows of t_rm_saleflow_itemprice_query and a hasGrant value, which is a
 * string rather than a bool.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Server.Model.items_talrorex;

namespace Server.Model
{
    [DataContract]
    [Serializable]
    public class ItemPriceQueryResponse
    {
        [DataMember]
        public List<t_rm_saleflow_itemprice_query> Items { get; set; }
        [DataMember]
        public string hasGrant { get; set; }
    }
}
