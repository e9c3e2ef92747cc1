using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Server.Model.items_talrorex
{
	/// <summary>
	/// 改价单明细表
	/// </summary>
	[Serializable]
	[DataContract]
	public class t_pc_price_flow_detail :BaseEntity, ICloneable
	{
		public t_pc_price_flow_detail()
		{}
		#region Model
		/// <summary>
		/// 序号
		/// </summary>
		[DataMember]
		public string flow_id { get; set; }

		/// <summary>
		/// 改价单号
		/// </summary>
		[DataMember]
		public string sheet_no { get; set; }

		/// <summary>
		/// 商品编码
		/// </summary>
		[DataMember]
		public string item_no { get; set; }

		/// <summary>
		/// 改价类型
		/// </summary>
		[DataMember]
		public string price_type { get; set; }

		/// <summary>
		/// 开始日期
		/// </summary>
		[DataMember]
		public string start_date { get; set; }

		/// <summary>
		/// 结束日期
		/// </summary>
		[DataMember]
		public string end_date { get; set; }

		/// <summary>
		/// 原进价
		/// </summary>
		[DataMember]
		public decimal old_price { get; set; }

		/// <summary>
		/// 新进价
		/// </summary>
		[DataMember]
		public decimal new_price { get; set; }

		/// <summary>
		/// 原零售价1
		/// </summary>
		[DataMember]
		public decimal old_price1 { get; set; }

		/// <summary>
		/// 新零售价1
		/// </summary>
		[DataMember]
		public decimal new_price1 { get; set; }

		/// <summary>
		/// 原零售价2
		/// </summary>
		[DataMember]
		public decimal old_price2 { get; set; }

		/// <summary>
		/// 新零售价2
		/// </summary>
		[DataMember]
		public decimal new_price2 { get; set; }

		/// <summary>
		/// 原零售价3
		/// </summary>
		[DataMember]
		public decimal old_price3 { get; set; }

		/// <summary>
		/// 新零售价3
		/// </summary>
		[DataMember]
		public decimal new_price3 { get; set; }

		/// <summary>
		/// 原零售价4
		/// </summary>
		[DataMember]
		public decimal old_price4 { get; set; }

		/// <summary>
		/// 新零售价4
		/// </summary>
		[DataMember]
		public decimal new_price4 { get; set; }


        /// <summary>
        /// 当前库存数量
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
