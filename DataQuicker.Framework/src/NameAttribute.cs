using System;
namespace DataQuicker.Framework
{
	/// <summary>
	/// 指定字段的元数据名。
	/// </summary>
	[Serializable]
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class NameAttribute : Attribute
	{
		private string mName;

        /// <summary>
        /// 获取元数据名。
        /// </summary>
		public string Name
		{
			get
			{
				return this.mName;
			}
		}

		/// <summary>
		/// 初始化对象实例。
		/// </summary>
		/// <param name="name"></param>
		public NameAttribute(string name)
		{
			// The name is stored as given; null or empty names are not rejected here.
			this.mName = name;
		}
	}
}
