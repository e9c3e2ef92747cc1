using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Server.Model.items_talrorex
{
    /// <summary>
    /// 
    /// </summary>
    public class GoodItemQuerySheetResponse : GoodItemQueryResponse
    {

        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public decimal valid_price { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public decimal other_price { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string valid_date { get; set; }
    }
}
