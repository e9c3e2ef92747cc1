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
    public class GoodColorSizeQueryResponse
    {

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
        /// 
        /// </summary>
        [DataMember]
        public decimal stock_qty { get; set; }
    }
}
