/*
 * Holds one item line of a printed sheet: item identity and naming, quantities, prices, tax,
 * amounts and stock, plus colour, size and class names. Every member carries DataMember, so the
 * whole line crosses data-contract serialization, and Clone returns a shallow copy like
 * PosPrintSheetMaster's.
 */
using System;
using System.Runtime.Serialization;


namespace Server.Model
{
    /// <summary>
    /// PosSheetPrintDetail实体类
    /// </summary>
    [Serializable]
    [DataContract]
    public class PosSheetPrintDetail : BaseEntity, ICloneable
    {
        #region Model
        [DataMember]
        public string flow_id { get; set; }
        /// <summary>
        /// Both this row and PosPrintSheetMaster carry sheet_no, but nothing here links them;
        /// matching lines to their header is left to callers.
        /// </summary>
        [DataMember]
        public string sheet_no { get; set; }
        [DataMember]
        public string item_no { get; set; }
        /// <summary>
        /// Quantities, prices and amounts are decimal, so one never set reads as 0, which can't be
        /// told apart from a real zero.
        /// </summary>
        [DataMember]
        public decimal order_qty { get; set; }
        [DataMember]
        public decimal real_qty { get; set; }
        [DataMember]
        public decimal large_qty { get; set; }
        [DataMember]
        public decimal orgi_price { get; set; }
        [DataMember]
        public decimal valid_price { get; set; }
        [DataMember]
        public decimal sub_amt { get; set; }
        [DataMember]
        public decimal tax { get; set; }
        [DataMember]
        public decimal sale_price { get; set; }
        [DataMember]
        public string memo { get; set; }
        [DataMember]
        public string valid_date { get; set; }
        [DataMember]
        public decimal num1 { get; set; }
        [DataMember]
        public decimal num2 { get; set; }
        [DataMember]
        public decimal num3 { get; set; }
        [DataMember]
        public decimal route_qty { get; set; }
        [DataMember]
        public string stop_flag { get; set; }
        [DataMember]
        public string in_flag { get; set; }
        [DataMember]
        public decimal tax_amt { get; set; }
        [DataMember]
        public string item_stock { get; set; }
        [DataMember]
        public string item_name { get; set; }
        [DataMember]
        public string item_subno { get; set; }
        [DataMember]
        public string item_clsno { get; set; }
        [DataMember]
        public string unit_no { get; set; }
        [DataMember]
        public string item_size { get; set; }
        [DataMember]
        public string item_subname { get; set; }
        [DataMember]
        public string purchase_spec { get; set; }
        [DataMember]
        public string shipment_spec { get; set; }
        [DataMember]
        public string combine_sta { get; set; }
        /// <summary>
        /// DataMember sets no Name, so each serialized name follows the property as written, e.g.
        /// this one stays PRICE_AMT while its neighbours are lower-case.
        /// </summary>
        [DataMember]
        public decimal PRICE_AMT { get; set; }
        [DataMember]
        public decimal stock_qty { get; set; }

        [DataMember]
        public string color_name { get; set; }

        [DataMember]
        public string size_name { get; set; }

        [DataMember]
        public string item_clsname { get; set; }

        /// <summary>
        /// Members are strings and decimals, so the shallow MemberwiseClone copy can be edited
        /// without affecting this instance.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion
    }
}
