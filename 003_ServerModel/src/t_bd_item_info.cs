/*
 * Describes one item record as a data contract in which every member is a string, prices included,
 * so no number is parsed, rounded or checked here. AddItemInfoRequest derives from it, and these
 * members are sent with that request's own branch_no and oper_type.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model
{
    /// <summary>
    /// 商品信息
    /// </summary>
    [Serializable]
    [DataContract]
    public class t_bd_item_info
    {

        [DataMember]
        public string item_no { get; set; }
        [DataMember]
        public string item_subno { get; set; }
        [DataMember]
        public string item_name { get; set; }
        [DataMember]
        public string item_subname { get; set; }
        [DataMember]
        public string item_clsno { get; set; }
        [DataMember]
        public string item_brand { get; set; }
        [DataMember]
        public string unit_no { get; set; }
        [DataMember]
        public string item_size { get; set; }
        [DataMember]
        public string product_area { get; set; }
        /// <summary>
        /// price, base_price and sale_price hold text; a value such as "12.50" reaches the reader
        /// unchanged, and one that is left out arrives as null.
        /// </summary>
        [DataMember]
        public string price { get; set; }
        [DataMember]
        public string base_price { get; set; }
        [DataMember]
        public string sale_price { get; set; }
        [DataMember]
        public string combine_sta { get; set; }
        [DataMember]
        public string status { get; set; }
        [DataMember]
        public string other1 { get; set; }
        [DataMember]
        public string num2 { get; set; }
        [DataMember]
        public string num3 { get; set; }
        [DataMember]
        public string direct { get; set; }
        [DataMember]
        public string purchase_spec { get; set; }
        [DataMember]
        public string shipment_spec { get; set; }
        [DataMember]
        public string main_supcust { get; set; }
        /// <summary>
        /// item_stock is also text, so stock quantities are not summed or compared as numbers here.
        /// </summary>
        [DataMember]
        public string item_stock { get; set; }
        [DataMember]
        public string item_counter { get; set; }
        [DataMember]
        public string sup_ly_rate { get; set; }
        [DataMember]
        public string vip_price { get; set; }
        [DataMember]
        public string sale_min_price { get; set; }
        /// <summary>
        /// base_price1 to base_price4 and trans_price are strings as well, with no numeric check.
        /// </summary>
        [DataMember]
        public string base_price1 { get; set; }
        [DataMember]
        public string base_price2 { get; set; }
        [DataMember]
        public string base_price3 { get; set; }
        [DataMember]
        public string trans_price { get; set; }
        [DataMember]
        public string base_price4 { get; set; }

    }
}
