/*
 * Describes one item for download: its codes, name, size and unit, several prices, class and
 * brand, flags and main supplier. The prices and purchase_spec are decimals, so they hold exact
 * values without binary rounding, while the flags such as allowdiscount and status are strings
 * whose values this type never checks.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model
{
    [DataContract]
    [Serializable]
    //商品基本属性下载(Json)
    public class DownloadItemResponse
    {
        [DataMember]
        public string item_no { get; set; }
        [DataMember]
        public string item_subno { get; set; }
        [DataMember]
        public string item_name { get; set; }
        [DataMember]
        public string item_size { get; set; }
        [DataMember]
        public string unit_no { get; set; }
        /// <summary>
        /// in_price, sale_price, vip_price, min_price and scheme_price are separate fields, and
        /// nothing in this type keeps any ordering or relation between them.
        /// </summary>
        [DataMember]
        public decimal in_price { get; set; }
        [DataMember]
        public decimal sale_price { get; set; }
        [DataMember]
        public decimal vip_price { get; set; }
        [DataMember]
        public string item_clsno { get; set; }
        /// <summary>
        /// The brand number and the brand name both travel with the item, so the name can be shown
        /// without a separate brand download.
        /// </summary>
        [DataMember]
        public string item_brandno { get; set; }
        [DataMember]
        public string item_brandname { get; set; }
        [DataMember]
        public string item_rem { get; set; }
        [DataMember]
        public decimal min_price { get; set; }
        [DataMember]
        public string allowdiscount { get; set; }
        [DataMember]
        public string allowchgprice { get; set; }
        [DataMember]
        public string combine_sta { get; set; }
        [DataMember]
        public string vip_acc_flag { get; set; }
        [DataMember]
        public decimal purchase_spec { get; set; }
        [DataMember]
        public string main_supcust { get; set; }
        [DataMember]
        public decimal scheme_price { get; set; }
        [DataMember]
        public string sale_flag { get; set; }
        [DataMember]
        public string status { get; set; }
    }
}
