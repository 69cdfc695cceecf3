#region Using
using System;

#endregion

namespace DataQuicker.Framework
{
    /// <summary>
    /// A attribute definition for the value string of enum type.
    /// </summary>
    [Serializable, AttributeUsage(AttributeTargets.Field)]
    public sealed class ValueAttribute : Attribute
    {
        // The value of join type in sql statment clauses.
        private string mValue;
        
        /// <summary>
        /// Retrieves the value of join type in SQL statement clause.
        /// </summary>
        public string Value
        {
            // For JointType members this is the SQL text, padded with spaces on both sides, that
            // is placed between the two table names.
            get { return mValue; }
        }
        
        /// <summary>
        /// Initializes the value attribute.
        /// </summary>
        /// <param name="value">The value of join type in sql statment clauses.</param>
        public ValueAttribute(string value)
        {
            // Stored verbatim, spacing included, because the text is concatenated into SQL.
            mValue = value;
        }
    }
}
