#region Using
using System;
using System.Text.RegularExpressions;

#endregion

namespace DataQuicker.Framework
{
    /// <summary>
    /// A mapping file definition attribute that names the data provider of a persistent object.
    /// </summary>
    [Serializable, AttributeUsage(AttributeTargets.Class)]
    public sealed class ProviderAttribute : Attribute
    {
        // The provider name declared in DataQuicker.config.
        private string mName;

        /// <summary>
        /// Constructs with the provider name.
        /// </summary>
        /// <param name="name">The provider name declared in DataQuicker.config.</param>
        public ProviderAttribute(string name)
        {
            mName = name;
        }

        /// <summary>
        /// Retrieves the provider name.
        /// </summary>
        public string Name
        {
            get { return mName; }
        }
    }

    /// <summary>
    /// A mapping file definition attribute that marks a persistence field as the primary key.
    /// </summary>
    [Serializable, AttributeUsage(AttributeTargets.Property)]
    public sealed class PrimaryKeyAttribute : Attribute
    {
        // The policy that gives the key its value on insert.
        private PKType mType;

        /// <summary>
        /// Constructs with the key policy.
        /// </summary>
        /// <param name="type">The policy that gives the key its value on insert.</param>
        public PrimaryKeyAttribute(PKType type)
        {
            mType = type;
        }

        /// <summary>
        /// Retrieves the key policy.
        /// </summary>
        public PKType Type
        {
            get { return mType; }
        }
    }

    /// <summary>
    /// A mapping file definition attribute that checks the values assigned to a persistence field,
    /// by a regular expression or by a range.
    /// </summary>
    [Serializable, AttributeUsage(AttributeTargets.Property)]
    public sealed class ValidateAttribute : Attribute
    {
        // The regular expression that the whole value must match, null for a range.
        private string mRegularExpression;

        // The bounds of a range, both included.
        private int mMin;
        private int mMax;

        /// <summary>
        /// Constructs with a regular expression that the whole value must match.
        /// </summary>
        /// <param name="regularExpression">The regular expression.</param>
        public ValidateAttribute(string regularExpression)
        {
            mRegularExpression = regularExpression;
        }

        /// <summary>
        /// Constructs with the bounds of a range, both included.
        /// </summary>
        /// <param name="min">The lower bound.</param>
        /// <param name="max">The upper bound.</param>
        public ValidateAttribute(int min, int max)
        {
            mMin = min;
            mMax = max;
        }

        /// <summary>
        /// Evaluates if a value passes the check; a null value always passes.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>True for valid. Otherwise, false.</returns>
        internal bool IsValid(object value)
        {
            if(value == null) return true;
            if(mRegularExpression != null)
            {
                return Regex.IsMatch(value.ToString(), "^(?:" + mRegularExpression + ")$");
            }
            decimal number = Convert.ToDecimal(value);
            return number >= mMin && number <= mMax;
        }
    }
}
