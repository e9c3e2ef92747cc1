/*
 * Data contract for one row of the system-parameter table: an id, a name, a value and a
 * description, plus flag and memo columns, all carried as strings.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model
{
	/// <summary>
	/// 系统参数表
	/// </summary>
	[Serializable]
	[DataContract]
	public class t_sys_system
	{
		[DataMember]
		public string sys_var_id { get; set; }

		[DataMember]
		public string sys_var_name { get; set; }

		[DataMember]
		public string sys_var_value { get; set; }

		[DataMember]
		public string is_changed { get; set; }

		[DataMember]
		public string sys_var_desc { get; set; }

		[DataMember]
		public string sys_ver_flag { get; set; }

		[DataMember]
		public string sys_inited { get; set; }

		[DataMember]
		public string memo { get; set; }
	}
}
