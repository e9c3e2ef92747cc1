using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Server.Model.items_talrorex
{
    /// <summary>
    /// 
    /// </summary>
    [Serializable]
    [DataContract]
    public class GoodItemQueryResponse
    {

        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string item_no { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string item_name { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string item_subno { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string item_size { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string unit_no { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string item_clsno { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string item_clsname { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string main_supcust { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public decimal price { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public decimal sale_price { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public decimal vip_price { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public decimal stock_qty { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public decimal item_pricetype { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public decimal sale_min_price { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public decimal base_price { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public decimal trans_price { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string enable_discount { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string change_price { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public decimal purchase_spec { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string item_stock { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string item_barcode { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string color_code { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string size_code { get; set; }
        /// <summary>
        /// 版本
        /// </summary>
        [DataMember]
        public string combine_sta { get; set; }

        /// <summary>
        /// 平台价差标志
        /// </summary>
        [DataMember]
        public string memo { get; set; }
    }
}
