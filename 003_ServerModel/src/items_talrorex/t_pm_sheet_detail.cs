using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Server.Model.items_talrorex
{
	/// <summary>
	/// 采购明细表
	/// </summary>
	[Serializable]
	[DataContract]
	public class t_pm_sheet_detail :BaseEntity, ICloneable
	{
		public t_pm_sheet_detail()
		{}
		#region Model
		/// <summary>
		/// 序号
		/// </summary>
		[DataMember]
		public string flow_id { get; set; }

		/// <summary>
		/// 采购单号
		/// </summary>
		[DataMember]
		public string sheet_no { get; set; }

		/// <summary>
		/// 商品编码
		/// </summary>
		[DataMember]
		public string item_no { get; set; }

		/// <summary>
		/// 订货数量
		/// </summary>
		[DataMember]
		public decimal order_qty { get; set; }

		/// <summary>
		/// 实际到货数量
		/// </summary>
		[DataMember]
		public decimal real_qty { get; set; }

		/// <summary>
		/// 大件数量
		/// </summary>
		[DataMember]
		public decimal large_qty { get; set; }

        /// <summary>
        /// 进价
        /// </summary>
        [DataMember]
        public decimal orgi_price { get; set; }

		/// <summary>
		/// 进价
		/// </summary>
		[DataMember]
		public decimal valid_price { get; set; }

		/// <summary>
		/// 进价金额
		/// </summary>
		[DataMember]
		public decimal sub_amt { get; set; }

		/// <summary>
		/// 税额
		/// </summary>
		[DataMember]
		public decimal tax { get; set; }

		/// <summary>
		/// 零售价
		/// </summary>
		[DataMember]
		public decimal sale_price { get; set; }

		/// <summary>
		/// 其他
		/// </summary>
		[DataMember]
		public string other3 { get; set; }

		/// <summary>
		/// 有效日期
		/// </summary>
		[DataMember]
		public string valid_date { get; set; }

		/// <summary>
		/// 其他数量1
		/// </summary>
		[DataMember]
		public decimal num1 { get; set; }

		/// <summary>
		/// 其他数量2
		/// </summary>
		[DataMember]
		public decimal num2 { get; set; }

		/// <summary>
		/// 其他数量3
		/// </summary>
		[DataMember]
		public decimal num3 { get; set; }

		/// <summary>
		/// 已排车数量
		/// </summary>
		[DataMember]
		public decimal route_qty { get; set; }

		/// <summary>
		/// 已要货数量
		/// </summary>
		[DataMember]
		public decimal yh_qty { get; set; }

		/// <summary>
		/// 停用标志
		/// </summary>
		[DataMember]
		public string stop_flag { get; set; }

		/// <summary>
		/// 入库标志
		/// </summary>
		[DataMember]
		public string in_flag { get; set; }

        /// <summary>
        /// 税额
        /// </summary>
        [DataMember]
        public decimal tax_amt { get; set; }

        /// <summary>
        /// 商品库存
        /// </summary>
        [DataMember]
        public string item_stock { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        [DataMember]
        public string item_name { get; set; }

        /// <summary>
        /// 子编码
        /// </summary>
        [DataMember]
        public string item_subno { get; set; }

        /// <summary>
        /// 类型
        /// </summary>
        [DataMember]
        public string item_clsno { get; set; }

        /// <summary>
        /// 单位
        /// </summary>
        [DataMember]
        public string unit_no { get; set; }

        /// <summary>
        /// 规格
        /// </summary>
        [DataMember]
        public string item_size { get; set; }

        /// <summary>
        /// 商品子系
        /// </summary>
        [DataMember]
        public string item_subname { get; set; }

        /// <summary>
        /// 采购规格
        /// </summary>
        [DataMember]
        public string purchase_spec { get; set; }

        /// <summary>
        /// 配送规格
        /// </summary>
        [DataMember]
        public string shipment_spec { get; set; }

        /// <summary>
        /// 组合商品标志
        /// </summary>
        [DataMember]
        public string combine_sta { get; set; }


        /// <summary>
        /// 进价金额
        /// </summary>
        [DataMember]
        public decimal PRICE_AMT { get; set; }

        /// <summary>
        /// 商品库存
        /// </summary>
        [DataMember]
        public decimal stock_qty { get; set; }
        
		#endregion Model
		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
