using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Server.Model
{
	/// <summary>
	/// 门店信息表
	/// </summary>
	[Serializable]
	[DataContract]
	public class t_bd_branch_info
	{
		/// <summary>
		/// 门店编码
		/// </summary>
		[DataMember]
		public string branch_no { get; set; }

		/// <summary>
		/// 门店名称
		/// </summary>
		[DataMember]
		public string branch_name { get; set; }

		/// <summary>
		/// 零售价跟随控制
		/// </summary>
		[DataMember]
		public string price_option { get; set; }

		/// <summary>
		/// 零售价跟随比例
		/// </summary>
		[DataMember]
		public decimal price_ratio { get; set; }

		/// <summary>
		/// 自有、加盟标志
		/// </summary>
		[DataMember]
		public string property { get; set; }

		/// <summary>
		/// 经营方式
		/// </summary>
		[DataMember]
		public string trade_type { get; set; }

		/// <summary>
		/// 会员类型
		/// </summary>
		[DataMember]
		public string vip_type { get; set; }

		/// <summary>
		/// 账套标志
		/// </summary>
		[DataMember]
		public string acc_flag { get; set; }

		/// <summary>
		/// 操作方式
		/// </summary>
		[DataMember]
		public string operator_flag { get; set; }

		/// <summary>
		/// 商品分类号
		/// </summary>
		[DataMember]
		public string branch_clsno { get; set; }

		/// <summary>
		/// 折扣统管标志
		/// </summary>
		[DataMember]
		public string zbtg_flag { get; set; }
		/// <summary>
		/// 版本标志
		/// </summary>
		[DataMember]
		public string version_flag { get; set; }
	}
}
