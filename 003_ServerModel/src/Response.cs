using System;
using System.Runtime.Serialization;

namespace Server.Model {
	/// <summary>
	/// 返回值的包装类
	/// </summary>
	/// <typeparam name="T"></typeparam>
	[Serializable]
	[DataContract]
	public class Response<T> where T : class {
		public Response() {
			Code = Codes.FAILED;
		}
		/// <summary>
		/// 0:成功 1失败
		/// </summary>
		[DataMember]
		public int Code { get; set; }
		/// <summary>
		/// 消息
		/// </summary>
		[DataMember]
		public String Message { get; set; }
		/// <summary>
		/// 业务数据
		/// </summary>
		[DataMember]
		public T Data { get; set; }
	}
}
