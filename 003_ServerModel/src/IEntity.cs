namespace Server.Model {
	/// <summary>
	/// 表对象
	/// </summary>
	public interface IEntity {
		/// <summary>
		/// 主键
		/// </summary>
		object Key { get; }
	}
}
