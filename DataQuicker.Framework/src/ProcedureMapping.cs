using System;
namespace DataQuicker.Framework
{
	/// <summary>
	/// 表示一个存储过程对象。
	/// </summary>
	[Serializable]
	public class ProcedureMapping
    {
	}
}
