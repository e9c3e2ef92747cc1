/*
 * Declares the request and response contracts for sale-side calls. These cover saving sale lines,
 * member lookup, counts, build date, item classes, special price lookup, currency info, flow
 * numbers, bill reprint queries, and creating, editing, approving, deleting and selecting
 * promotion sheets. Requests carry keys and filters in. Responses carry rows back, either as
 * single objects or lists of row types, and often a message string. For special prices,
 * ItemSpecPriceRequest sends ItemSale lines plus card data. ItemSpecPriceReponse returns
 * ItemSaleInfo rows that repeat ItemSale's line fields (RowId, ItemNo, SaleQnty, SourcePrice) and
 * add price results, so response rows can be matched to request lines by RowId. As with all
 * [DataMember] types, an omitted member arrives as its default: null for strings and lists, 0 for
 * numbers, false for bools.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Server.Model.items_talrorex;

namespace Server.Model
{
    [Serializable]
    [DataContract]
    public class SaveSaleflowJCRequest
    {
        /// <summary>
        /// Arrives as null, not an empty list, when the sender omits it, because the serializer
        /// runs no constructor or initializer. Check for null before iterating.
        /// </summary>
        [DataMember]
        public List<SaveSaleflowJC> saleflowJC
        {
            get;
            set;
        }
        /// <summary>
        /// The request-level item_oo sits beside a per-line item_oo on SaveSaleflowJC. Nothing in
        /// these types keeps the two in step.
        /// </summary>
        [DataMember]
        public bool item_oo
        {
            get;
            set;
        }
    }
    
    [Serializable]
    [DataContract]
    public class VipInfoRequest
    {
        [DataMember]
        public string searchId
        {
            get;
            set;
        }

        [DataMember]
        public string searchStr
        {
            get;
            set;
        }
    }

    [Serializable]
    [DataContract]
    public class GetTotalCountResponse
    {
        /// <summary>
        /// An int, so a count above 2,147,483,647 cannot be carried. An absent member reads as 0.
        /// </summary>
        [DataMember]
        public int total
        {
            get;
            set;
        }
    }
    /// <summary>
    /// Temp is the type's only member, so this type gives a call a serializable body even when it
    /// has nothing else to send.
    /// </summary>
    [Serializable]
    [DataContract]
    public class DefaultRequest
    {
        /// <summary>
        /// 用于连接PosServer，处理串线问题
        /// </summary>
        [DataMember]
        public string Temp
        {
            get;
            set;
        }
    }

    [Serializable]
    [DataContract]
    public class GetVersionResponse
    {
        /// <summary>
        /// The build date is a string, so its format is set by whoever fills it.
        /// </summary>
        [DataMember]
        public string buildDate
        {
            get;
            set;
        }
    }

    [Serializable]
    [DataContract]
    public class ItemClassResponse
    {
        [DataMember]
        public string item_clsno
        {
            get;
            set;
        }
        [DataMember]
        public string item_clsname
        {
            get;
            set;
        }
        /// <summary>
        /// Each class row names its parent by code. A client can rebuild the class tree by matching
        /// cls_parent to another row's item_clsno. This type does not mark which rows are roots.
        /// </summary>
        [DataMember]
        public string cls_parent
        {
            get;
            set;
        }
    }

    #region 商品特例信息查询
    [Serializable]
    [DataContract]
    public class ItemSpecPriceRequest
    {
        /// <summary>
        /// The lines to price; each one is keyed by its RowId. Null if the sender omits the member.
        /// </summary>
        [DataMember]
        public List<ItemSale> Items
        {
            get;
            set;
        }
        [DataMember]
        public string cardId
        {
            get;
            set;
        }
        /// <summary>
        /// A decimal here, while VipInfoResponse's counters are int. An int converts implicitly
        /// into this member, but the reverse direction needs an explicit cast.
        /// </summary>
        [DataMember]
        public decimal cardAccNum
        {
            get;
            set;
        }
    }

    [Serializable]
    [DataContract]
    public class ItemSale
    {
        [DataMember]
        public int RowId
        {
            get;
            set;
        }
        [DataMember]
        public string ItemNo
        {
            get;
            set;
        }
        [DataMember]
        public decimal SaleQnty
        {
            get;
            set;
        }
        [DataMember]
        public decimal SourcePrice
        {
            get;
            set;
        }
        /// <summary>
        /// [IgnoreDataMember] keeps IsCheck off the wire. Whatever one side sets is lost in
        /// transit, and the other side always reads false. ItemSaleInfo's IsCheck, by contrast, is
        /// serialized.
        /// </summary>
        [IgnoreDataMember]
        public bool IsCheck
        {
            get;
            set;
        }
    }

    /// <summary>
    /// QntyPrice shares SpecFlag, SpecPrice, decRate, VipFlag and SheetNo with ItemSCPrice, but
    /// adds triggerQty instead of ItemSCPrice's class, brand and limit members.
    /// </summary>
    [Serializable]
    [DataContract]
    public class QntyPrice
    {
        /// <summary>
        /// 促销单号或特价单号
        /// </summary>
        [DataMember]
        public string SpecFlag
        {
            get;
            set;
        }
        /// <summary>
        /// 特价金额
        /// </summary>
        [DataMember]
        public decimal SpecPrice
        {
            get;
            set;
        }
        /// <summary>
        /// 折扣率
        /// </summary>
        [DataMember]
        public decimal decRate
        {
            get;
            set;
        }
        /// <summary>
        /// 是否允许VIP价格
        /// </summary>
        [DataMember]
        public string VipFlag
        {
            get;
            set;
        }
        /// <summary>
        /// 单号
        /// </summary>
        [DataMember]
        public string SheetNo
        {
            get;
            set;
        }
        /// <summary>
        /// 限量数量
        /// </summary>
        [DataMember]
        public decimal triggerQty
        {
            // A decimal, so a limit such as 2.5 is not truncated. It is 0 when absent.
            get;
            set;
        }
    }

    /// <summary>
    /// Copying ItemSCPrice into ItemSaleInfo cannot be done purely by matching names. SpecPrice
    /// becomes SalePrice, decRate becomes DiscountRate, and limitedQnty becomes LimitedQnty (note
    /// the case change), while SpecFlag, VipFlag, SheetNo, ClsNo, BrandNo and LimitedFlag keep
    /// their names.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ItemSCPrice
    {
        /// <summary>
        /// 促销单号或特价单号
        /// </summary>
        [DataMember]
        public string SpecFlag
        {
            get;
            set;
        }
        /// <summary>
        /// 特价金额
        /// </summary>
        [DataMember]
        public decimal SpecPrice
        {
            get;
            set;
        }
        /// <summary>
        /// 折扣率
        /// </summary>
        [DataMember]
        public decimal decRate
        {
            get;
            set;
        }
        /// <summary>
        /// 是否允许VIP价格
        /// </summary>
        [DataMember]
        public string VipFlag
        {
            get;
            set;
        }
        /// <summary>
        /// 单号
        /// </summary>
        [DataMember]
        public string SheetNo
        {
            get;
            set;
        }

        [DataMember]
        public string ClsNo
        {
            get;
            set;
        }

        [DataMember]
        public string BrandNo
        {
            get;
            set;
        }

        [DataMember]
        public string LimitedFlag
        {
            get;
            set;
        }

        [DataMember]
        public decimal limitedQnty
        {
            get;
            set;
        }
    }

    [Serializable]
    [DataContract]
    public class ItemSaleInfo
    {
        /// <summary>
        /// Carries the same RowId as the ItemSale line it answers, which is what ties a response
        /// row back to its request line.
        /// </summary>
        [DataMember]
        public int RowId
        {
            get;
            set;
        }
        [DataMember]
        public string ItemNo
        {
            get;
            set;
        }
        [DataMember]
        public decimal SaleQnty
        {
            get;
            set;
        }
        [DataMember]
        public decimal SourcePrice
        {
            get;
            set;
        }
        /// <summary>
        /// Unlike ItemSale.IsCheck, this flag is serialized, so its value does cross the wire.
        /// </summary>
        [DataMember]
        public bool IsCheck
        {
            get;
            set;
        }
        /// <summary>
        /// A bool, so it defaults to false when the sender leaves it out.
        /// </summary>
        [DataMember]
        public bool IsAddNew
        {
            get;
            set;
        }
        /// <summary>
        /// 促销单号或特价单号
        /// </summary>
        [DataMember]
        public string SpecFlag
        {
            get;
            set;
        }
        /// <summary>
        /// 特价金额
        /// </summary>
        [DataMember]
        public decimal SalePrice
        {
            get;
            set;
        }
        /// <summary>
        /// 折扣率
        /// </summary>
        [DataMember]
        public decimal DiscountRate
        {
            get;
            set;
        }
        /// <summary>
        /// 是否允许VIP价格
        /// </summary>
        [DataMember]
        public string VipFlag
        {
            get;
            set;
        }
        /// <summary>
        /// 单号
        /// </summary>
        [DataMember]
        public string SheetNo
        {
            get;
            set;
        }

        [DataMember]
        public string ClsNo
        {
            get;
            set;
        }

        [DataMember]
        public string BrandNo
        {
            get;
            set;
        }

        [DataMember]
        public string LimitedFlag
        {
            get;
            set;
        }

        [DataMember]
        public decimal LimitedQnty
        {
            get;
            set;
        }
    }

    [Serializable]
    [DataContract]
    public class ItemSpecPriceReponse
    {
        /// <summary>
        /// Both members are public fields rather than properties. [DataMember] works on fields the
        /// same way, and each list is null if it was not sent.
        /// </summary>
        [DataMember]
        public List<ItemSaleInfo> saleInfo;

        [DataMember]
        public List<t_rm_protion_flow> protions;
    }

    #endregion

    #region 币种查询
    /// <summary>
    /// Id and Code are both strings and both optional at the contract level. The handler decides
    /// which one it matches on.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CoinInfoRequest
    {
        [DataMember]
        public string Id
        {
            get;
            set;
        }

        [DataMember]
        public string Code
        {
            get;
            set;
        }
    }

    #region 获取流水单号
    /// <summary>
    /// The request half of the flow-number pair. The answer arrives as MaxFlowNoResponse with today
    /// and flowNo.
    /// </summary>
    [Serializable]
    [DataContract]
    public class MaxFlowNoRequest
    {
        [DataMember]
        public string BranchNo
        {
            get;
            set;
        }

        [DataMember]
        public string PosId
        {
            get;
            set;
        }
    }
    #endregion


    [Serializable]
    [DataContract]
    public class CoinInfoResponse
    {
        [DataMember]
        public string Pay_way
        {
            get;
            set;
        }
        [DataMember]
        public string Pay_name
        {
            get;
            set;
        }
        /// <summary>
        /// Decimal keeps a currency rate exact through serialization. A missing rate reads as 0, so
        /// code that divides by it must guard against zero.
        /// </summary>
        [DataMember]
        public decimal Rate
        {
            get;
            set;
        }
    }
    #endregion

    #region 小票重打查询
    /// <summary>
    /// Identifies one bill by flow number, plus the operator asking for it.
    /// </summary>
    [Serializable]
    [DataContract]
    public class BillInfoRequest
    {
        [DataMember]
        public string FlowNo
        {
            get;
            set;
        }
        [DataMember]
        public string OperId
        {
            get;
            set;
        }
    }

    [Serializable]
    [DataContract]
    public class BillPayFlow
    {
        /// <summary>
        /// flow_id is an int here, while SaveSaleflowJC.flow_id is a decimal. Moving a value from
        /// the decimal into this member needs an explicit cast, which throws OverflowException when
        /// the value is outside int's range.
        /// </summary>
        [DataMember]
        /// <summary>
        /// 流水ID
        /// </summary>
        public int flow_id
        {
            get;
            set;
        }
        /// <summary>
        /// 流水单号
        /// </summary>
        [DataMember]
        public string flow_no
        {
            get;
            set;
        }
        /// <summary>
        /// 付款方式
        /// </summary>
        [DataMember]
        public string pay_way
        {
            get;
            set;
        }
        /// <summary>
        /// 付款方式名称
        /// </summary>
        [DataMember]
        public string pay_name
        {
            get;
            set;
        }
        /// <summary>
        /// 支付金额
        /// </summary>
        [DataMember]
        public decimal pay_amount
        {
            // Payment amount and rate are plain decimals, so an absent amount reads as 0, not as
            // unknown.
            get;
            set;
        }
        /// <summary>
        /// 折算率
        /// </summary>
        [DataMember]
        public decimal coin_rate
        {
            get;
            set;
        }
        /// <summary>
        /// 销售方式
        /// </summary>
        [DataMember]
        public string sell_way
        {
            get;
            set;
        }
        /// <summary>
        /// 商品金额
        /// </summary>
        [DataMember]
        public decimal sale_amount
        {
            get;
            set;
        }
        /// <summary>
        /// 会员卡号
        /// </summary>
        [DataMember]
        public string card_no
        {
            get;
            set;
        }
        /// <summary>
        /// 卡ID
        /// </summary>
        [DataMember]
        public string card_id
        {
            get;
            set;
        }
        /// <summary>
        /// 卡号
        /// </summary>
        [DataMember]
        public string vip_no
        {
            get;
            set;
        }
        /// <summary>
        /// 收银员
        /// </summary>
        [DataMember]
        public string sale_man
        {
            get;
            set;
        }
        /// <summary>
        /// 卡余额
        /// </summary>
        [DataMember]
        public decimal card_remain_amount
        {
            get;
            set;
        }
        /// <summary>
        /// 交易时间
        /// </summary>
        [DataMember]
        public string oper_date
        {
            get;
            set;
        }
    }

    [Serializable]
    [DataContract]
    public class BillSaleFlow
    {
        /// <summary>
        /// 商品编码
        /// </summary>
        [DataMember]
        public string item_no
        {
            get;
            set;
        }
        /// <summary>
        /// 商品名称
        /// </summary>
        [DataMember]
        public string item_name
        {
            get;
            set;
        }
        /// <summary>
        /// 销售数量
        /// </summary>
        [DataMember]
        public decimal? sale_qnty
        {
            // Nullable, so a row can say "no quantity" (null) distinctly from a quantity of 0. The
            // same holds for the other decimal? members below.
            get;
            set;
        }
        /// <summary>
        /// 销售价格
        /// </summary>
        [DataMember]
        public decimal? sale_price
        {
            get;
            set;
        }
        /// <summary>
        /// 小件数
        /// </summary>
        [DataMember]
        public decimal? small_count
        {
            get;
            set;
        }
        /// <summary>
        /// 原价
        /// </summary>
        [DataMember]
        public decimal? source_price
        {
            get;
            set;
        }
        /// <summary>
        /// 销售方式
        /// </summary>
        [DataMember]
        public string sell_way
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Each BillSaleFlow row lacks a flow number, unlike BillPayFlow. Sale rows are tied to their
    /// bill only by arriving in the same response as the pay rows.
    /// </summary>
    [Serializable]
    [DataContract]
    public class BillInfoResponse
    {
        [DataMember]
        public List<BillSaleFlow> salelist
        {
            get;
            set;
        }
        [DataMember]
        public List<BillPayFlow> paylist
        {
            get;
            set;
        }
    }
    #endregion

    #region 促销单
    /// <summary>
    /// tran_no and branch_type are both strings; the response returns the matching branch rows as a
    /// list.
    /// </summary>
    [Serializable]
    [DataContract]
    public class PmBranchinfoRequest
    {
        [DataMember]
        public string tran_no
        {
            get;
            set;
        }

        [DataMember]
        public string branch_type
        {
            get;
            set;
        }
    }

    [Serializable]
    [DataContract]
    public class PmBranchinfoResponse
    {
        [DataMember]
        public List<t_bd_branch_info> master
        {
            get;
            set;
        }
    }

    [Serializable]
    [DataContract]
    public class PmSheetApproveRequest
    {
        /// <summary>
        /// Sends one sheet header and its detail list. sheet_no is also carried on its own beside
        /// them.
        /// </summary>
        [DataMember]
        public t_pm_sheet_master master
        {
            get;
            set;
        }

        [DataMember]
        public List<t_pm_sheet_detail> detail
        {
            get;
            set;
        }

        [DataMember]
        public string sheet_no
        {
            get;
            set;
        }
    }

    [Serializable]
    [DataContract]
    public class PmSheetApproveResponse
    {
        /// <summary>
        /// Unlike the request's single master, the approve response returns a list of headers,
        /// together with a message string and two identifiers as text.
        /// </summary>
        [DataMember]
        public List<t_pm_sheet_master> master
        {
            get;
            set;
        }
        [DataMember]
        public string message
        {
            get;
            set;
        }
        [DataMember]
        public string item_no
        {
            get;
            set;
        }
        [DataMember]
        public string sheetmdno
        {
            get;
            set;
        }
    }

    [Serializable]
    [DataContract]
    public class PmSheetDelRequest
    {
        [DataMember]
        public string sheet_no
        {
            get;
            set;
        }

        [DataMember]
        public string oper_id
        {
            get;
            set;
        }
    }

    [Serializable]
    [DataContract]
    public class PmSheetDelResponse
    {
        [DataMember]
        public string message
        {
            get;
            set;
        }
    }
    /// <summary>
    /// The three strings name the sheet, transaction and branch to load. The reply,
    /// YhSheetEditResponse, returns header and detail lists.
    /// </summary>
    public class YhSheetEditRequest
    {
        [DataMember]
        /// <summary>
        /// 单号
        /// </summary>
        public string sheet_no
        {
            get;
            set;
        }
        [DataMember]
        /// <summary>
        /// 交易号
        /// </summary>
        public string trans_no
        {
            get;
            set;
        }
        [DataMember]
        /// <summary>
        /// 门店
        /// </summary>
        public string branch_no
        {
            get;
            set;
        }
    }
    [Serializable]
    [DataContract]
    public class YhSheetEditResponse
    {
        /// <summary>
        /// The header comes back as a list even for one sheet, so a reader takes the element it
        /// needs and handles an empty or null list.
        /// </summary>
        [DataMember]
        /// <summary>
        /// 单头
        /// </summary>
        public List<t_pm_sheet_master> master
        {
            get;
            set;
        }
        [DataMember]
        /// <summary>
        /// 单身
        /// </summary>
        public List<t_pm_sheet_detail> detail
        {
            get;
            set;
        }
    }


    [Serializable]
    [DataContract]
    public class PmSheetSaveRequest
    {
        /// <summary>
        /// Same header-plus-details shape as PmSheetApproveRequest, with an extra iPadUid string.
        /// </summary>
        [DataMember]
        public t_pm_sheet_master master
        {
            get;
            set;
        }

        [DataMember]
        public List<t_pm_sheet_detail> detail
        {
            get;
            set;
        }

        [DataMember]
        public string sheet_no
        {
            get;
            set;
        }

        /// <summary>
        /// ipad的唯一标识
        /// </summary>
        [DataMember]
        public string iPadUid
        {
            get;
            set;
        }
    }

    [Serializable]
    [DataContract]
    public class PmSheetSaveResponse
    {
        /// <summary>
        /// The save response returns one header, not a list, along with a message and an item
        /// number string.
        /// </summary>
        [DataMember]
        public t_pm_sheet_master master
        {
            get;
            set;
        }
        [DataMember]
        public string message
        {
            get;
            set;
        }
        [DataMember]
        public string item_no
        {
            get;
            set;
        }
    }

    [Serializable]
    [DataContract]
    public class PmSheetSelRequest
    {
        /// <summary>
        /// The time bounds are strings, so the handler parses them. An empty or null bound is
        /// passed through unchanged.
        /// </summary>
        [DataMember]
        public string begintime
        {
            get;
            set;
        }

        [DataMember]
        public string endtime
        {
            get;
            set;
        }

        [DataMember]
        public string sheet_no
        {
            get;
            set;
        }

        [DataMember]
        public string oper_id
        {
            get;
            set;
        }

        [DataMember]
        public string branch_no
        {
            get;
            set;
        }

        [DataMember]
        public string d_branch_no
        {
            get;
            set;
        }

        /// <summary>
        /// A string flag, not a bool. Its allowed values are whatever the handler accepts.
        /// </summary>
        [DataMember]
        public string approveFalg
        {
            get;
            set;
        }
        [DataMember]
        public string TransNo
        {
            get;
            set;
        }
        ///  <remarks>
        ///
        ///  数据权限分工机构
        ///
        ///  </remarks>
        [DataMember]
        public string DataGrantBranch
        {
            get;
            set;
        }
        /// <summary>
        /// Datatable序号
        /// </summary>
        [DataMember]
        public int Index
        {
            // Index and Size are ints that default to 0 when absent. Nothing here checks that Size
            // is positive.
            get;
            set;
        }
        /// <summary>
        /// Datatable注入值
        /// </summary>
        [DataMember]
        public int Size
        {
            get;
            set;
        }
    }
   
    [Serializable]
    [DataContract]
    public class PmSheetSelRequestSingle
    {
        [DataMember]
        public string sheet_no
        {
            get;
            set;
        }

        [DataMember]
        public string branch_no
        {
            get;
            set;
        }

        /// <summary>
        /// isIntroduce is a string flag; this type does not restrict its values.
        /// </summary>
        [DataMember]
        public string isIntroduce
        {
            get;
            set;
        }
    }
    #endregion
}
