using System;
using System.Runtime.Serialization;

namespace Server.Model {
	/// <summary>
	/// 请求对象
	/// </summary>
	/// <typeparam name="T"></typeparam>
	[Serializable]
	[DataContract]
	public class Request<T> where T : class {
		/// <summary>
		/// 版本
		/// </summary>
		[DataMember]
		public String Version { get; set; }
		/// <summary>
		/// 设备编号
		/// </summary>
		[DataMember]
		public String DeviceId { get; set; }
		/// <summary>
		/// Pos机类型
		/// </summary>
		[DataMember]
		public String DeviceType { get; set; }
		/// <summary>
		/// Pos机名称
		/// </summary>
		[DataMember]
		public String DeviceName { get; set; }
		/// <summary>
		/// 门店编号
		/// </summary>
		[DataMember]
		public String BranchNo { get; set; }
		/// <summary>
		/// POS编号
		/// </summary>
		[DataMember]
		public String PosId { get; set; }
		/// <summary>
		/// 业务数据
		/// </summary>
		[DataMember]
		public T Data { get; set; }
	}
}
