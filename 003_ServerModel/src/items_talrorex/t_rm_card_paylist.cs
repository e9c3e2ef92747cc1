using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Server.Model.items_talrorex
{
	/// <summary>
	/// 储值卡充值流水
	/// </summary>
	[Serializable]
    [DataContract]
    public class t_rm_card_paylist
	{
		/// <summary>
		/// 交易流水号
		/// </summary>
        [DataMember]
        public string flow_no { get; set; }

		/// <summary>
		/// 储值卡卡号
		/// </summary>
        [DataMember]
        public string card_id { get; set; }

		/// <summary>
		/// 充值金额
		/// </summary>
        [DataMember]
        public decimal amount_pay { get; set; }

		/// <summary>
		/// 有效余额
		/// </summary>
        [DataMember]
        public decimal amount_remain { get; set; }

		/// <summary>
		/// 会员账户
		/// </summary>
        [DataMember]
        public decimal vip_acc { get; set; }

		/// <summary>
		/// 会员积分
		/// </summary>
        [DataMember]
        public decimal vip_point { get; set; }
	}
}
