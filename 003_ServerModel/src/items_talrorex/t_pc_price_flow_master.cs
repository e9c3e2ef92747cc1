using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Server.Model.items_talrorex
{
	/// <summary>
	/// 改价单主表
	/// </summary>
	[Serializable]
	[DataContract]
	public class t_pc_price_flow_master :BaseEntity, ICloneable
	{
		public t_pc_price_flow_master()
		{}
		#region Model
		/// <summary>
		/// 改价单号
		/// </summary>
		[DataMember]
		public string sheet_no { get; set; }

		/// <summary>
		/// 交易号
		/// </summary>
		[DataMember]
		public string trans_no { get; set; }

		/// <summary>
		/// 门店号
		/// </summary>
		[DataMember]
		public string branch_no { get; set; }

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
		/// 改价种类
		/// </summary>
		[DataMember]
		public string chgtype { get; set; }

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
		/// 调改标志
		/// </summary>
		[DataMember]
		public string branch_flag { get; set; }

		/// <summary>
		/// 其他标志
		/// </summary>
		[DataMember]
		public string other1 { get; set; }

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
		/// 改价门店范围
		/// </summary>
		[DataMember]
		public string branchlist { get; set; }

		/// <summary>
		/// 有效标志
		/// </summary>
		[DataMember]
		public string valid_flag { get; set; }

        /// <summary>
        /// 改价单金额
        /// </summary>
        [DataMember]
        public string sheet_amt { get; set; }
        /// <summary>
        /// 客户编码code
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
