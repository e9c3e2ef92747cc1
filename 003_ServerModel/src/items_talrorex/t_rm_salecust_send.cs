using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Server.Model.items_talrorex
{
	/// <summary>
	/// 送货上门交易流水表
	/// </summary>
	[Serializable]
    [DataContract]
    public class t_rm_salecust_send
	{
		/// <summary>
		/// 门店号
		/// </summary>
        [DataMember]
        public string branch_no { get; set; }

		/// <summary>
		/// 交易流水号
		/// </summary>
        [DataMember]
        public string flow_no { get; set; }

		/// <summary>
		/// 交易金额
		/// </summary>
        [DataMember]
        public string sale_amt { get; set; }

		/// <summary>
		/// 客户地址
		/// </summary>
        [DataMember]
        public string cust_addr { get; set; }

		/// <summary>
		/// 客户姓名
		/// </summary>
        [DataMember]
        public string cust_name { get; set; }

		/// <summary>
		/// 找零金额
		/// </summary>
        [DataMember]
        public decimal take_change { get; set; }

		/// <summary>
		/// 送货员
		/// </summary>
        [DataMember]
        public string send_oper { get; set; }
	}
}
