/*
 * Declares a serializable cloneable type whose untyped ICloneable.Clone forwards to its typed
 * Clone.
 */
using System;
namespace DataQuicker.Framework
{
	[Serializable]
	public class DateTimeCulture : ICloneable
	{
		#region ICloneable 成员

		object ICloneable.Clone()
		{
			return this.Clone();
		}

		public DateTimeCulture Clone()
		{
			return null;
		}

		#endregion
	}
}
