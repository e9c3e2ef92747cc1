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
    public class SaleQueryResponse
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
        public string branch_no { get; set; }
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
        public decimal sale_qty { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public decimal sale_amt { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string item_sup_flag { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string supcust_no { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string supcust_name { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string oper_date { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public decimal sale_tax { get; set; }
    }
}
