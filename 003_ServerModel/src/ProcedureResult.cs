/*
 * Result of a stored procedure run: status and message strings with optional date, integer and
 * string values.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model {
	/// <summary>
	/// Proecedure的运行结果
	/// </summary>
	[Serializable]
	[DataContract]
	public class ProcedureResult {
		[DataMember]
		public string result { get; set; }
		[DataMember]
		public string message { get; set; }
		/// <summary>
		/// Nullable, so a missing date stays null.
		/// </summary>
		[DataMember]
		public DateTime? serVerDate { get; set; }
		[DataMember]
		public int intValue { get; set; }
		[DataMember]
		public string stringValue { get; set; }
	}
}
