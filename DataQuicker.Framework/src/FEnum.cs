using System;
namespace DataQuicker.Framework
{
	/// <summary>
	/// 表示一个枚举类型的字段。
	/// </summary>
	[Serializable]
    public sealed class FEnum : FieldMapping
    {
		/// <summary>
		/// 重置对象。
		/// </summary>
		public override  void Reset()
		{
		}
	}
}
