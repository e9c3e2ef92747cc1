using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Server.Model.items_talrorex
{
	/// <summary>
	/// 储值卡充值流水表
	/// </summary>
	[Serializable]
    [DataContract]
    public class t_rm_card_payflow
	{
		/// <summary>
		/// 自增ID
		/// </summary>
        [IgnoreDataMember]
        public string id { get; set; }

		/// <summary>
		/// 门店号
		/// </summary>
        [DataMember]
        public string branch_no { get; set; }

		/// <summary>
		/// 日结流水号
		/// </summary>
        [DataMember]
        public string flow_no { get; set; }

		/// <summary>
		/// 充值金额
		/// </summary>
        [DataMember]
        public decimal amount { get; set; }

		/// <summary>
		/// 充值时间
		/// </summary>
        [DataMember]
        public string pay_time { get; set; }

		/// <summary>
		/// 备注
		/// </summary>
        [DataMember]
        public string memo { get; set; }

		/// <summary>
		/// 操作员
		/// </summary>
        [DataMember]
        public string cashier_id { get; set; }
	}
}
