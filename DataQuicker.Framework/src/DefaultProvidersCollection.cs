using System;
using System.Collections;
namespace DataQuicker.Framework
{
	/// <summary>
	/// <c>DefaultProvidersCollection</c>保存提供者对象类型与其默认驱动程序名的对应关系。
	/// </summary>
	public class DefaultProvidersCollection
    {
		private Hashtable mCollection = new Hashtable();

		/// <summary>
		/// 向集合中添加元素。
		/// </summary>
		/// <param name="providerType">提供者对象类型。</param>
		/// <param name="providerName">提供者对象名。</param>
		public void Add(Type providerType,string providerName)
		{
			// Only the first name registered for a type is kept; a later Add with the same type is
			// silently ignored, not overwritten.
			if ( ! mCollection.ContainsKey( providerType ) )
			{
				mCollection.Add(providerType,providerName);
			}
		}

		/// <summary>
		/// 清空集合中的元素。
		/// </summary>
		public void Clear()
		{
			mCollection.Clear();
		}

		/// <summary>
		/// 判断提供者对象类型对应着指定的提供者对象名.
		/// </summary>
		/// <param name="providerType">提供者对象类型。</param>
		/// <param name="providerName">提供者对象名。</param>
		/// <returns>成功返回 true ，失败则返回 false 。</returns>
		public bool Match( Type providerType , string providerName )
		{
			// An unregistered type yields null here, so Match returns false instead of throwing.
			string registeredName = this.mCollection[ providerType ] as string;
            if (Kit.IsEmpty(registeredName))
            {
                return false;
            }
            // Case-sensitive, culture-aware comparison, so names differing only in case do not
            // match.
            return string.Compare(registeredName, providerName) == 0;
		}

		/// <summary>
		/// 获取提供者对象的对象名。
		/// </summary>
		/// <param name="providerType">提供者对象类型。</param>
		/// <returns>指定的提供者对象名。</returns>
		public  string  GetProviderName( Type providerType )
		{
			// Unlike Match, an unregistered type raises DQException 10043 carrying the type's full
			// name.
			if ( ! Contains( providerType ) )
			{
				throw new DataQuicker.Framework.DQException("10043", new string[] { providerType.FullName });
			}

            return this.mCollection[providerType].ToString();
		}

		/// <summary>
		/// 判断集合中是否存在对应的提供者对象名。
		/// </summary>
		/// <param name="providerType">提供者对象类型。</param>
		/// <returns>成功返回 true ，失败则返回 false 。</returns>
		public bool Contains( Type providerType )
		{
			return this.mCollection.ContainsKey ( providerType );
		}
	}
}
