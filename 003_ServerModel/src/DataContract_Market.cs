/*
 * Data contracts for store-side queries and till operations: sales flow, payment flow, stock and
 * daily sales reports, member creation, recharge and points-for-gifts, plus the batched upload of
 * a settlement. Query requests carry filter values as plain strings, including dates, so client
 * and server must agree on their formats. The report rows (ItemStockData, ItemSaleDayData,
 * ItemSaleFlowData, ItemPayFlowData) are meant to be returned inside ReportQueryResponse<T> with
 * their column layout and a total row. Most classes carry [DataContract], which means only their
 * [DataMember] properties travel. VipInfoBuidRequest has neither attribute and is serialized by
 * its public properties.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Server.Model.items_talrorex; 

namespace Server.Model
{
	/// <summary>
	/// A generic wrapper, so one report endpoint shape can serve any row type: columns says how to
	/// show the data, rptDetail holds the rows, and rptTotal holds the totals.
	/// </summary>
	[Serializable]
	[DataContract]
	public class ReportQueryResponse<T>
	{
		[DataMember]
		public List<ReportColumns> columns { get; set; }

		[DataMember]
		public List<T> rptDetail { get; set; }

		/// <summary>
		/// The totals use the same row type as the details, so every numeric column can hold its
		/// sum. Any text fields in this row are whatever the producer puts in them.
		/// </summary>
		[DataMember]
		public T rptTotal { get; set; }   //列合计
	}


	/// <summary>
	/// This returns the payment lines of a settled bill together with the member card state after
	/// settlement. VipCardAccNum and VipCurPoint are ints, while the points values in the gift
	/// contracts below are decimals, so fractional points cannot pass through this class.
	/// </summary>
	[Serializable]
	[DataContract]
	public class SettleAcountRespone
	{
		[DataMember]
		public List<BillPayFlow> payFlow { get; set; }

		[DataMember]
		public string VipCardNo { get; set; }
		[DataMember]
		public string VipCardAccFlag { get; set; }
		[DataMember]
		public int VipCardAccNum { get; set; }
		[DataMember]
		public int VipCurPoint { get; set; }
	}

	/// <summary>
	/// One payment line of a receipt, used as a report row. The type does not enforce the relation
	/// between pay_amount, coin_rate and rmbAmt. Whoever fills it must keep those three values
	/// consistent.
	/// </summary>
	[Serializable]
	[DataContract]
	public class ItemPayFlowData
	{
		[DataMember]
		public string branch_no { get; set; }	//机构（不为空） 
		[DataMember]
		public string branch_name { get; set; }	//机构名称（不为空）
		[DataMember]
		public string flow_no { get; set; }	//小票流水号（不为空） 
		[DataMember]
		public string oper_date { get; set; }	//销售日期（不为空）
		[DataMember]
		public string sell_way { get; set; }	//收款方式（不为空）
		[DataMember]
		public decimal sale_money { get; set; }	//收款金额（不为空）
		[DataMember]
		public string pay_way { get; set; }	//外币种类代码（不为空）
		[DataMember]
		public decimal coin_rate { get; set; }	//钞汇比率（不为空）
		[DataMember]
		public decimal pay_amount { get; set; }	//外币种类金额（不为空）
		[DataMember]
		public decimal rmbAmt { get; set; }	//外币折合人民币金额（不为空）
		[DataMember]
		public string card_no { get; set; }	//卡号,销售人员工卡号（可为空）
		[DataMember]
		public string vip_no { get; set; }	//会员编号（可为空）
		[DataMember]
		public string card_id { get; set; }	//证件号,顾客身份证号(可为空)
		[DataMember]
		public string vip_name { get; set; }	//会员名称（可为空）
		[DataMember]
		public string oper_id { get; set; }	//收银员（不为空）
		[DataMember]
		public string oper_name { get; set; }	//收银员名称（不为空）
		[DataMember]
		public string sale_man { get; set; }	//销售人员工号（可为空）
		[DataMember]
		public string sale_name { get; set; }	//销售人员姓名（可为空）
		[DataMember]
		public string voucher_no { get; set; }	//礼品卡单号（可为空）
		[DataMember]
		public string memo { get; set; }	//备注（可为空）
	}

	/// <summary>
	/// One stock report row per item and branch. stock_amt and cost_price are stored separately, so
	/// the class never recomputes one from the other or from stock_qty.
	/// </summary>
	[Serializable]
	[DataContract]
	public class ItemStockData
	{
		[DataMember]
		public string branch_no { get; set; }   //门店号
		[DataMember]
		public string branch_name { get; set; } //门店名称
		[DataMember]
		public string item_clsno { get; set; }  //商品类型编码
		[DataMember]
		public string item_clsname { get; set; }//商品类型名称
		[DataMember]
		public string item_no { get; set; }	    //商品编码
		[DataMember]
		public string item_name { get; set; }	//商品名称
		[DataMember]
		public decimal stock_qty { get; set; }     //库存数量
		[DataMember]
		public decimal cost_price { get; set; }    //库存成本
		[DataMember]
		public decimal stock_amt { get; set; }     //库存金额
		[DataMember]
		public decimal sale_price { get; set; }    //零售价
		[DataMember]
		public decimal stock_sale { get; set; }    //可售
		[DataMember]
		public string unit_no { get; set; }     //单位
		[DataMember]
		public string item_size { get; set; }   //规格型号
		[DataMember]
		public string item_subno { get; set; }  //商品主条码
		[DataMember]
		public string item_brand { get; set; }  //品牌编码
		[DataMember]
		public string brand_name { get; set; }  //品牌名称
		[DataMember]
		public string sup_name { get; set; }    //供应商
	}

	[Serializable]
	[DataContract]
	public class ItemSaleDayData
	{
		[DataMember]
		public string item_no { get; set; }       //商品编码
		[DataMember]
		public string item_name { get; set; }     //商品名称
		[DataMember]
		public string item_size { get; set; }     //型号
		[DataMember]
		public string unit_no { get; set; }       //单位
		/// <summary>
		/// This value is stored, not computed here. With sale_amt 120 and sale_qty 8 the producer
		/// would set 15, and it must decide what to put in when sale_qty is 0.
		/// </summary>
		[DataMember]
		public decimal avg_saleprice { get; set; }   //均价（销售额/销售量）
		[DataMember]
		public decimal sub_qty { get; set; }         //总量
		[DataMember]
		public decimal sub_amt { get; set; }         //总额
		[DataMember]
		public decimal sale_qty { get; set; }        //销售量
		[DataMember]
		public decimal sale_amt { get; set; }        //销售额
		[DataMember]
		public decimal ret_qty { get; set; }         //退货量
		[DataMember]
		public decimal ret_amt { get; set; }       //退货额
		[DataMember]
		public decimal giv_qty { get; set; }
		[DataMember]
		public decimal giv_amt { get; set; }


		[DataMember]
		public string item_subno { get; set; }
		[DataMember]
		public string item_clsno { get; set; }
		[DataMember]
		public string item_clsname { get; set; } 
	   
	}

	/// <summary>
	/// Filter for the stock report. branchNo identifies where the operator logged in, while
	/// queryBranchNo selects the branch whose stock is listed, so the two may differ. Every filter
	/// is an optional string.
	/// </summary>
	[Serializable]
	[DataContract]
	public class ItemStockRequest
	{
		[DataMember]
		public string operId { get; set; }        //操作员
		[DataMember]
		public string branchNo { get; set; }      //登陆门店
		[DataMember]
		public string queryBranchNo { get; set; }      //查询门店
		[DataMember]
		public string clsNo { get; set; }         //大类
		[DataMember]
		public string brandNo { get; set; }       //品牌
		[DataMember]
		public string itemNo { get; set; }        //商品编码
		[DataMember]
		public string itemSubNo { get; set; }     //商品条码
		[DataMember]
		public string itemRem { get; set; }       //自编
		[DataMember]
		public string itemName { get; set; }      //商品名称
	}

	[Serializable]
	[DataContract]
	public class ItemSaleFlowData
	{
		/// <summary>
		/// The content of flow_id varies by record kind, as the trailing note lists. Nothing in
		/// this type records which kind applies, so readers need that context from elsewhere.
		/// </summary>
		[DataMember]
		public string flow_id { get; set; }	//1：促销ID 2：积分唯一标识（不为空） 3：积分起始日期+流水号+顺序号（不为空） 6：并柜对方流水+对方商品编码+对方顺序号（并柜才不为空） 7：记录唯一标识（并柜才不为空） 8：并柜的总POSNO+总POS的交易流水号(不为空) (填补缺失的流水号为空)
		[DataMember]
		public string branch_no { get; set; }	//机构（不为空） 
		[DataMember]
		public string branch_name { get; set; }	//机构名称（不为空）
		[DataMember]
		public string flow_no { get; set; }	//小票流水号（不为空） 
		[DataMember]
		public string oper_date { get; set; }	//销售日期（不为空）
		[DataMember]
		public string item_brand { get; set; }	//品牌编码（不为空） 
		[DataMember]
		public string brand_name { get; set; }	//品牌名称（不为空）
		[DataMember]
		public string item_no { get; set; }	//商品编码（不为空） 
		[DataMember]
		public string item_name { get; set; }	//商品名称（不为空）
		[DataMember]
		public string item_size { get; set; }	//商品规格（不为空） 
		[DataMember]
		public string unit_no { get; set; }	//单位（不为空）
		[DataMember]
		public string sell_way { get; set; }	//销售类型（不为空）
		[DataMember]
		public decimal sale_qnty { get; set; }	//销售数量（不为空）
		[DataMember]
		public decimal sale_price { get; set; }	//销售价（不为空）
		[DataMember]
		public decimal sale_money { get; set; }	//销售金额（不为空）
		[DataMember]
		public decimal source_price { get; set; }	//原价（不为空）
		[DataMember]
		public decimal source_money { get; set; }	//原价金额（不为空）
		[DataMember]
		public decimal zkl { get; set; }	//折扣率（不为空）
		[DataMember]
		public string oper_id { get; set; }	//收银员（不为空）
		[DataMember]
		public string oper_name { get; set; }	//收银员名称（不为空）
		[DataMember]
		public string sale_man { get; set; }	//销售人员工号（可为空）
		[DataMember]
		public string sale_name { get; set; }	//销售人员姓名（可为空）
		[DataMember]
		public string card_no { get; set; }	//卡号（可为空）
		[DataMember]
		public string card_id { get; set; }	//证件号(可为空)
		[DataMember]
		public string vip_name { get; set; }	//会员名称（可为空） 
		[DataMember]
		public string item_subno { get; set; }	//商品子码（新增）
		[DataMember]
		public string item_clsno { get; set; }    //类型编码（新增）
		[DataMember]
		public string main_supcust { get; set; }    //供应商编码（新增）
		[DataMember]
		public string sup_name { get; set; }	//供应商名称（新增）
		[DataMember]
		public string spec_flag { get; set; }	//特价段标识（可为空）
	}
	/// <summary>
	/// This is the filter for payment-flow queries. dtStart and dtEnd are strings rather than
	/// DateTime, so the date format is a contract between client and server.
	/// </summary>
	[Serializable]
	[DataContract]
	public class ItemPayFlowRequest
	{
		[DataMember]
		public string branchNo { get; set; }     //门店编码
		[DataMember]
		public string dtStart { get; set; }      //销售日期起
		[DataMember]
		public string dtEnd { get; set; }        //销售日期止
		[DataMember]
		public string cashier { get; set; }      //收银员
		[DataMember]
		public string saleMan { get; set; }      //销售员
		[DataMember]
		public string saleWay { get; set; }      //销售方式
		[DataMember]
		public string flowNo { get; set; }       //小票号
		[DataMember]
		public string vipNo { get; set; }        //会员卡号
	}
	/// <summary>
	/// Filter for the daily item sales report. It uses dateBegin/dateEnd where the flow requests
	/// use dtStart/dtEnd, so the names differ per request.
	/// </summary>
	[Serializable]
	[DataContract]
	public class ItemSaleDayRequest
	{
		[DataMember]
		public string operId { get; set; }       //操作员
		[DataMember]
		public string branchNo { get; set; }     //登陆门店
		[DataMember]
		public string dateBegin { get; set; }    //起始日期
		[DataMember]
		public string dateEnd { get; set; }      //终止日期
		[DataMember]
		public string clsNo { get; set; }        //大类
		[DataMember]
		public string brandNo { get; set; }      //品牌
		[DataMember]
		public string itemNo { get; set; }       //商品编码
		[DataMember]
		public string itemSubNo { get; set; }    //商品条码
		[DataMember]
		public string itemRem { get; set; }      //自编
		[DataMember]
		public string supNo { get; set; }        //供应商代码
	}
	/// <summary>
	/// This extends ItemPayFlowRequest's filters with clsNo and brandNo, because sale lines, unlike
	/// payment lines, belong to an item class and brand.
	/// </summary>
	[Serializable]
	[DataContract]
	public class ItemSaleFlowRequest
	{
		[DataMember]
		public string branchNo { get; set; }     //门店编码
		[DataMember]
		public string dtStart { get; set; }      //销售日期起
		[DataMember]
		public string dtEnd { get; set; }        //销售日期止
		[DataMember]
		public string cashier { get; set; }      //收银员
		[DataMember]
		public string saleMan { get; set; }      //销售员
		[DataMember]
		public string saleWay { get; set; }      //销售方式
		[DataMember]
		public string flowNo { get; set; }       //小票号
		[DataMember]
		public string clsNo { get; set; }        //商品类型编码
		[DataMember]
		public string brandNo { get; set; }      //品牌
		[DataMember]
		public string vipNo { get; set; }        //会员卡号
	}
	/// <summary>
	/// Inherits every member field of t_rm_vip_info and adds the operator and the branch, so one
	/// object carries both the new member record and who created it where.
	/// </summary>
	[Serializable]
	[DataContract]
	public class AddVipInfoNewRequest : t_rm_vip_info
	{
		[DataMember]
		public string operId { get; set; }
		//同门店
		[DataMember]
		public string branch_no { get; set; }
	}
	/// <summary>
	/// 创建会员卡
	/// </summary>
	public class VipInfoBuidRequest
	{
		/// <summary>
		/// This class has no serialization attributes at all. Under DataContractSerializer, all of
		/// these public properties are serialized by name.
		/// </summary>
		public string card_id { get; set; }
		public string mobile { get; set; }
		public string oper_type { get; set; }
		public string oper_id { get; set; }

		public string customer_no { get; set; }
	}

	/// <summary>
	/// Wraps a single stored-value record. One recharge therefore means one savelist entry.
	/// </summary>
	[Serializable]
	[DataContract]
	public class VipRechargeRequest
	{
		//会员储值
		[DataMember]
		public t_rm_vip_savelist vipSaveFlow { get; set; }
	}

	/// <summary>
	/// 列表 block传参 
	/// </summary>
	[Serializable]
	[DataContract]
	public class SettleAcountListResponse
	{
		/// <summary>
		/// This carries the branch and operator together with the sale and payment lines of one or
		/// more bills, as lists kept side by side.
		/// </summary>
		[DataMember]
		public string BranchNo { get; set; }
		[DataMember]
		public string OperId { get; set; }
		[DataMember]
		public List<t_rm_saleflow> ListSaleFlow { get; set; }
		[DataMember]
		public List<t_rm_payflow> ListPayFlow { get; set; }
	}

	[Serializable]
	[DataContract]
	public class CardIdInfo
	{
		[DataMember]
		public string card_id { get; set; }
		[DataMember]
		public string card_no { get; set; }
	}

	/// <summary>
	/// A settlement upload sends sale lines, payment lines, promotion lines and order info as
	/// separate lists. The receiving side has to match them by their own keys, because the lists
	/// are not nested.
	/// </summary>
	[Serializable]
	[DataContract]
	public class SettleAcountListRequest
	{
		[DataMember]
		public string OperId { get; set; }
		[DataMember]
		public List<t_rm_saleflow> ListSaleFlow { get; set; }
		[DataMember]
		public List<t_rm_payflow> ListPayFlow { get; set; }
		[DataMember]
		public List<t_rm_protion_flow> ListProtionFlow { get; set; }
		[DataMember]
		public List<t_rm_order_info> orderInfo { get; set; }
	}
	/// <summary>
	/// 积分兑礼
	/// </summary>
	[Serializable]
	[DataContract]
	public class MemberExchangeGiftsRequest
	{
		[DataMember]
		public string operId { get; set; }
		//卡种ID
		[DataMember]
		public string cardId { get; set; }
		//积分数量
		[DataMember]
		public decimal accnum { get; set; }
		//兑礼列表 流水、商品、数量、积分
		[DataMember]
		public string gifts { get; set; }
		//备注
		[DataMember]
		public string memo { get; set; }

	}
	/// <summary>
	/// 接受本机会员积分信息
	/// </summary>
	[Serializable]
	[DataContract]
	public class MemberGiftsRequest
	{
		/// <summary>
		/// This reports the card's accumulated and current points as decimals. The server can use
		/// them to choose which gifts the member can afford.
		/// </summary>
		[DataMember]
		public string OperId { get; set; }
		//卡种ID
		[DataMember]
		public string CardId { get; set; }
		//卡种类型
		[DataMember]
		public string CardType { get; set; }
		//总累计积分
		[DataMember]
		public decimal TatolaccNum { get; set; }
		//总当期积分
		[DataMember]
		public decimal CurrAccNum { get; set; }
	}
	/// <summary>
	/// 获取可兑礼物信息
	/// </summary>
	[Serializable]
	[DataContract]
	public class MemberGiftsResponse
	{
		/// <summary>
		/// Despite the Response name, this describes a single redeemable item. A full answer
		/// therefore needs a collection of these objects.
		/// </summary>
		[DataMember]
		public string item_no { get; set; }
		[DataMember]
		public string item_name { get; set; }
		[DataMember]
		public decimal vg_num { get; set; }
		[DataMember]
		public decimal accnum { get; set; }
	}

	[Serializable]
	[DataContract]
	public class OrderSaleFlowDataResponse
	{
		[DataMember]
		public List<t_rm_order_saleflow> saleflowDH { get; set; }//订金中的商品明细数据
	}

	/// <summary>
	/// This holds sale line fields together with the jc_qnty and ret_qty quantities as decimals, so
	/// fractional quantities pass through unchanged. item_stock and combine_sta travel as strings.
	/// </summary>
	[Serializable]
	[DataContract]
	public class SaleFlowJcDataResponse
	{
		[DataMember]
		public string flow_no { get; set; }
		[DataMember]
		public string item_no { get; set; }
		[DataMember]
		public string item_name { get; set; }
		[DataMember]
		public decimal sale_qnty { get; set; }
		[DataMember]
		public decimal jc_qnty { get; set; }
		[DataMember]
		public string card_id { get; set; }
		[DataMember]
		public string branch_no { get; set; }
		[DataMember]
		public string flow_id { get; set; }
		[DataMember]
		public string item_stock { get; set; }
		[DataMember]
		public string combine_sta { get; set; }
		[DataMember]
		public decimal cost_price { get; set; }
		[DataMember]
		public decimal sale_price { get; set; }
		[DataMember]
		public decimal sale_money { get; set; }
		[DataMember]
		public decimal source_price { get; set; }
		[DataMember]
		public decimal in_price { get; set; }
		[DataMember]
		public string card_no { get; set; }
		[DataMember]
		public decimal ret_qty { get; set; }
		[DataMember]
		public string sale_man { get; set; }
	}
}
