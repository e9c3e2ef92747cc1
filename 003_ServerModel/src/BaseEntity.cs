using System;
using System.Runtime.Serialization;

namespace Server.Model
{
	/// <summary>
	/// 实体基类
	/// </summary>
	[Serializable]
	[DataContract]
	public class BaseEntity
	{
	}
}
