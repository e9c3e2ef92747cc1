using System.Xml.Serialization;

namespace Server.Model.items_talrorex
{
    /// <summary>
    /// 
    /// </summary>
    public class GoodSaleItemQueryResponse : GoodItemQueryResponse
    {

        /// <summary>
        /// 
        /// </summary>
        public decimal sale_qty { get; set; }
        /// <summary>
        /// 
        /// </summary>
        public decimal sale_amt { get; set; }
    }
}
