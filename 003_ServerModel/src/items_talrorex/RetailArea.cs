/*
 * Data contracts for retail transaction rows: a payment line, a sale line, a sale line extended
 * with cart and price-query fields, and a per-item quantity status row. Only DataMember properties
 * cross the data-contract boundary. Properties marked IgnoreDataMember or left unmarked stay
 * ordinary properties for server-side code, and they come out null or zero after deserialization.
 * Because the types also carry [Serializable], binary serialization still writes every property
 * regardless of these markers.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Server.Model.items_talrorex
{
    /// <summary>
    /// 营业款明细表
    /// </summary>
    /// 
    [Serializable]
    [DataContractAttribute]
    public class t_rm_payflow
    {
        /// <summary>
        /// Excluded from the contract, so a value sent by a client is never received here and stays
        /// 0 after deserialization.
        /// </summary>
        [IgnoreDataMember]
        public int com_no { get; set; }
        [DataMember]
        public string branch_no { get; set; }
        [DataMember]
        public string flow_no { get; set; }
        /// <summary>
        /// An integer flow_id sits beside a string flow_no, and t_rm_saleflow declares the same
        /// pair with the same types.
        /// </summary>
        [DataMember]
        public int flow_id { get; set; }
        [DataMember]
        public decimal sale_amount { get; set; }
        [DataMember]
        public string pay_way { get; set; }
        [DataMember]
        public string sell_way { get; set; }
        [DataMember]
        public string card_no { get; set; }
        [DataMember]
        public string vip_no { get; set; }
        [DataMember]
        public string coin_no { get; set; }
        /// <summary>
        /// Decimal keeps the rate exact; nothing here relates it to sale_amount or pay_amount.
        /// </summary>
        [DataMember]
        public decimal coin_rate { get; set; }
        [DataMember]
        public decimal pay_amount { get; set; }
        [DataMember]
        public string oper_date { get; set; }
        [DataMember]
        public string oper_id { get; set; }
        [DataMember]
        public string counter_no { get; set; }
        [DataMember]
        public string sale_man { get; set; }
        [DataMember]
        public string memo { get; set; }
        [DataMember]
        public string voucher_no { get; set; }
        /// <summary>
        /// This flag and the next two are left out of the contract, so they never travel in
        /// data-contract messages.
        /// </summary>
        [IgnoreDataMember]
        public string remote_flag { get; set; }
        [IgnoreDataMember]
        public string exchange_flag { get; set; }
        [IgnoreDataMember]
        public string com_flag { get; set; }
        [DataMember]
        public string shift_no { get; set; }
        /// <summary>
        /// Unlike its neighbors, this carries no attribute, and under DataContract that leaves it
        /// out of serialized output, whereas t_rm_saleflow marks its posid with DataMember.
        /// </summary>
        public string posid { get; set; }
        [IgnoreDataMember]
        public string uptime { get; set; }
        [DataMember]
        public string pay_name { get; set; }
        /// <summary>
        /// An int flag, unlike the string flags elsewhere in these types.
        /// </summary>
        [DataMember]
        public int is_shc { get; set; }
        [DataMember]
        public string customer_no { get; set; }

    }
    /// <summary>
    /// 零售促销明细表
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class t_rm_saleflow
    {
        [IgnoreDataMember]
        public int com_no { get; set; }
        [DataMember]
        public int flow_id { get; set; }
        [DataMember]
        public string flow_no { get; set; }
        [DataMember]
        public string branch_no { get; set; }
        [DataMember]
        public string item_no { get; set; }
        [DataMember]
        public string item_name { get; set; }
        [DataMember]
        public decimal source_price { get; set; }
        [DataMember]
        public decimal sale_price { get; set; }
        [DataMember]
        public decimal sale_qnty { get; set; }
        [DataMember]
        public decimal re_qty { get; set; }
        [DataMember]
        public decimal already_re_qty { get; set; }
        [DataMember]
        public decimal sale_money { get; set; }
        [DataMember]
        public string sell_way { get; set; }
        [DataMember]
        public string oper_id { get; set; }
        [DataMember]
        public string sale_man { get; set; }
        [DataMember]
        public string counter_no { get; set; }
        [DataMember]
        public string oper_date { get; set; }
        [DataMember]
        public string posid { get; set; }
        [DataMember]
        public string shift_no { get; set; }
        [DataMember]
        public string spec_flag { get; set; }
        [DataMember]
        public string isFreshCodeFrag { get; set; }
        [DataMember]
        public string is_saleprice { get; set; }
        [DataMember]
        public string spec_sheet_no { get; set; }
        [DataMember]
        public decimal pref_amt { get; set; }
        [DataMember]
        public string voucher_no { get; set; }
        [DataMember]
        public string pr_spec_sheet_no { get; set; }
        
        /// <summary>
        /// This and the two members after it are excluded from the contract, so they stay 0 or null
        /// in deserialized rows.
        /// </summary>
        [IgnoreDataMember]
        public decimal in_price { get; set; }


        [IgnoreDataMember]
        public decimal n_stan { get; set; }
        [IgnoreDataMember]
        public string chr_stan { get; set; }

        [IgnoreDataMember]
        public string uptime { get; set; }
        [IgnoreDataMember]
        public string paysum_flag { get; set; }
        /// <summary>
        /// No attribute, so it is not serialized, although the related pr_spec_sheet_no above is a
        /// DataMember.
        /// </summary>
        public string pr_spec_pref_amt { get; set; }
        //以下3个字段用于电子秤水果二次自插表！
        public string ot_spec_sheet_no { get; set; }
        /// <summary>
        /// Like ot_spec_sheet_no, this is unmarked and so absent from the data contract, unlike
        /// item_no_Fresh below.
        /// </summary>
        public string ot_spec_pref_amt { get; set; }

        [DataMember]
        public string item_no_Fresh { get; set; }//PLU 称常规码

        [IgnoreDataMember]
        public string remote_flag { get; set; }
        [IgnoreDataMember]
        public string com_flag { get; set; }
        [DataMember]
        public string memo { get; set; }
        [DataMember]
        public string combine_sta { get; set; }
        [DataMember]
        public string customer_no { get; set; }

    }
    /// <summary>
    /// 包含附加字段（购物车、价格查询）的零售促销明细表
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class t_rm_saleflow_itemprice_query : t_rm_saleflow
    {
        /// <summary>
        /// Inherits every DataMember of t_rm_saleflow, since the base is itself a DataContract, and
        /// the members added here join them in the same message.
        /// </summary>
        [DataMember]
        public string IsAddNew { get; set; }
        [DataMember]
        public decimal DiscountRate { get; set; }
        [DataMember]
        public string unit_no { get; set; }
        [DataMember]
        public string enable_discount { get; set; }
        [DataMember]
        public string change_price { get; set; }
        //以下三个字段只用于价格查询
        [IgnoreDataMember]
        public string VipFlag { get; set; }
        /// <summary>
        /// Excluded like VipFlag above, so these price-query inputs are never filled from a
        /// deserialized message.
        /// </summary>
        [IgnoreDataMember]
        public string ClsNo { get; set; }
        [IgnoreDataMember]
        public string BrandNo { get; set; }
        [IgnoreDataMember]
        public string LimitedFlag { get; set; }
        [IgnoreDataMember]
        public decimal LimitedQnty { get; set; }
    }
    /// <summary>
    /// 电子秤水果二次自插表状态传输类
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class YhSheetStatus
    {
        /// <summary>
        /// Holds three decimal quantities per sheet and item; nothing here relates order_qty,
        /// real_qty and in_qty to each other.
        /// </summary>
        [DataMember]
        public string sheet_no { get; set; }
        [DataMember]
        public string item_no { get; set; }
        [DataMember]
        public string item_name { get; set; }
        [DataMember]
        public decimal order_qty { get; set; }
        [DataMember]
        public decimal real_qty { get; set; }
        [DataMember]
        public decimal in_qty { get; set; }

    }
}
