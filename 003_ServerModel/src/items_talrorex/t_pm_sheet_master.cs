using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Server.Model.items_talrorex
{
	/// <summary>
	/// 采购单主表
	/// </summary>
	[Serializable]
	[DataContract]
	public class t_pm_sheet_master :BaseEntity, ICloneable
	{
		public t_pm_sheet_master()
		{}
		#region Model
		/// <summary>
		/// 采购单号
		/// </summary>
		[DataMember]
		public string sheet_no { get; set; }

		/// <summary>
		/// 交易号
		/// </summary>
		[DataMember]
		public string trans_no { get; set; }

		/// <summary>
		/// 配送中心
		/// </summary>
		[DataMember]
		public string db_no { get; set; }

		/// <summary>
		/// 门店号
		/// </summary>
		[DataMember]
		public string branch_no { get; set; }

		/// <summary>
		/// 对方门店
		/// </summary>
		[DataMember]
		public string d_branch_no { get; set; }

		/// <summary>
		/// 供应商发票号
		/// </summary>
		[DataMember]
		public string voucher_no { get; set; }

		/// <summary>
		/// 供应商编码
		/// </summary>
		[DataMember]
		public string supcust_no { get; set; }

		/// <summary>
		/// 币种
		/// </summary>
		[DataMember]
		public string coin_no { get; set; }

		/// <summary>
		/// 付款方式
		/// </summary>
		[DataMember]
		public string pay_way { get; set; }

		/// <summary>
		/// 付款日期
		/// </summary>
		[DataMember]
		public string pay_date { get; set; }

		/// <summary>
		/// 审核标志
		/// </summary>
		[DataMember]
		public string approve_flag { get; set; }

		/// <summary>
		/// 制单日期
		/// </summary>
		[DataMember]
		public string oper_date { get; set; }

		/// <summary>
		/// 工作日期
		/// </summary>
		[DataMember]
		public string work_date { get; set; }

		/// <summary>
		/// 有效日期
		/// </summary>
		[DataMember]
		public string valid_date { get; set; }

		/// <summary>
		/// 订货人
		/// </summary>
		[DataMember]
		public string order_man { get; set; }

		/// <summary>
		/// 制单人
		/// </summary>
		[DataMember]
		public string oper_id { get; set; }

		/// <summary>
		/// 确认人
		/// </summary>
		[DataMember]
		public string confirm_man { get; set; }

		/// <summary>
		/// 传输标志
		/// </summary>
		[DataMember]
		public string trans_flag { get; set; }

		/// <summary>
		/// 记账标志
		/// </summary>
		[DataMember]
		public string acct_flag { get; set; }
		/// <summary>
		/// 单据金额
		/// </summary>
		[DataMember]
		public decimal sheet_amt { get; set; }

		/// <summary>
		/// 调改标志
		/// </summary>
		[DataMember]
		public string branch_flag { get; set; }

		/// <summary>
		/// 商品组别
		/// </summary>
		[DataMember]
		public string com_flag { get; set; }

		/// <summary>
		/// 入库标志
		/// </summary>
		[DataMember]
		public string in_flag { get; set; }

		/// <summary>
		/// 其他
		/// </summary>
		[DataMember]
		public string other2 { get; set; }

		/// <summary>
		/// 其他标志1
		/// </summary>
		[DataMember]
		public string other1 { get; set; }

		/// <summary>
		/// 其他1
		/// </summary>
		[DataMember]
		public string other3 { get; set; }

		/// <summary>
		/// 返利标志
		/// </summary>
		[DataMember]
		public string rebate_flag { get; set; }

		/// <summary>
		/// 订单状态
		/// </summary>
		[DataMember]
		public string order_status { get; set; }

		/// <summary>
		/// 修改人
		/// </summary>
		[DataMember]
		public string modified_id { get; set; }

		/// <summary>
		/// 修改时间
		/// </summary>
		[DataMember]
		public string modified_date { get; set; }

		/// <summary>
		/// 联营标志(收)
		/// </summary>
		[DataMember]
		public string md_flag { get; set; }

        /// <summary>
        /// 总数量
        /// </summary>
        [DataMember]
        public decimal total_qty { get; set; }

        /// <summary>
        /// 门店名称
        /// </summary>
        [DataMember]
        public string branch_name { get; set; }

        /// <summary>
        /// 调配门店名称
        /// </summary>
        [DataMember]
        public string d_branch_name { get; set; }

        /// <summary>
        /// 供应商名称
        /// </summary>
        [DataMember]
        public string supcust_name { get; set; }

        /// <summary>
        /// 制单人名称
        /// </summary>
        [DataMember]
        public string oper_name { get; set; }

        /// <summary>
        /// 客户编码
        /// </summary>
        [DataMember]
        public string customer_no { get; set; }
 
		#endregion Model
		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
