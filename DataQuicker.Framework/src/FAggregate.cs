#region Using
using System;
using System.Globalization;

#endregion

namespace DataQuicker.Framework
{
    /// <summary>
    /// An expression selected as a column: an operation on fields, other aggregates and constants, or an
    /// aggregate function.
    /// </summary>
    [Serializable]
    public class FAggregate
    {
        /// <summary>
        /// The kinds of aggregate.
        /// </summary>
        public enum AggregateType
        {
            /// <summary>
            /// left+right.
            /// </summary>
            Add,

            /// <summary>
            /// COUNT(field), COUNT(*) without a field.
            /// </summary>
            Count
        }

        #region Private Members

        // The kind of aggregate.
        private AggregateType mType;

        // The operands: fields, aggregates or constants.
        private object mLeft;
        private object mRight;

        // The name of the column in the result.
        private string mAliasName;
        #endregion

        /// <summary>
        /// Constructs an aggregate function on one operand.
        /// </summary>
        /// <param name="type">The kind of aggregate.</param>
        /// <param name="operand">A field, an aggregate, or null for all rows.</param>
        public FAggregate(AggregateType type, object operand) : this(type, operand, null)
        {
        }

        /// <summary>
        /// Constructs an operation on two operands.
        /// </summary>
        /// <param name="type">The kind of aggregate.</param>
        /// <param name="left">A field, an aggregate or a constant.</param>
        /// <param name="right">A field, an aggregate or a constant.</param>
        public FAggregate(AggregateType type, object left, object right)
        {
            mType = type;
            mLeft = left;
            mRight = right;
        }

        /// <summary>
        /// Retrieves or sets the name of the column in the result.
        /// </summary>
        public string AliasName
        {
            get { return mAliasName; }
            set { mAliasName = value; }
        }

        /// <summary>
        /// Writes the expression in SQL.
        /// </summary>
        /// <returns>The expression.</returns>
        internal string ToSql()
        {
            if(mType == AggregateType.Count)
            {
                return "COUNT(" + (mLeft == null ? "*" : ToSql(mLeft)) + ")";
            }
            return ToSql(mLeft) + "+" + ToSql(mRight);
        }

        /// <summary>
        /// Writes an operand in SQL: a field as its qualified column, a string constant quoted.
        /// </summary>
        private static string ToSql(object operand)
        {
            if(operand is FieldMapping) return ((FieldMapping)operand).QualifiedName;
            if(operand is FAggregate) return ((FAggregate)operand).ToSql();
            if(operand is string) return "'" + ((string)operand).Replace("'", "''") + "'";
            return Convert.ToString(operand, CultureInfo.InvariantCulture);
        }
    }
}
