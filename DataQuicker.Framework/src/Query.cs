#region Using
using System;
using System.Collections;

#endregion

namespace DataQuicker.Framework
{
    /// <summary>
    /// A group of conditions, written in brackets in the WHERE clause. Each condition is joined to the one
    /// before it by its own connector; <see cref="Connector"/> joins the whole group to what comes before it.
    /// </summary>
    [Serializable]
    public class Query
    {
        #region Private Members

        // The conditions and nested queries in the order they were added.
        private ArrayList mItems = new ArrayList();

        // The connector that joins this group to the conditions before it.
        private SqlConnector mConnector = SqlConnector.And;
        #endregion

        #region Public Members

        /// <summary>
        /// Retrieves or sets the connector that joins this group to the conditions before it.
        /// </summary>
        public SqlConnector Connector
        {
            get { return mConnector; }
            set { mConnector = value; }
        }

        /// <summary>
        /// Adds a condition on a field.
        /// </summary>
        /// <param name="connector">Joins the condition to the one before it.</param>
        /// <param name="field">The field, of this object or of an associated one.</param>
        /// <param name="op">The comparison.</param>
        /// <param name="values">The values; one array may hold them all.</param>
        public void AddCondition(SqlConnector connector, FieldMapping field, SqlOperator op, params object[] values)
        {
            Check.VerifyNotNull(field);
            mItems.Add(new Condition(connector, field, op, values));
        }

        /// <summary>
        /// Adds a nested query, joined by its own <see cref="Connector"/>.
        /// </summary>
        /// <param name="query">The nested query.</param>
        public void AddCondition(Query query)
        {
            Check.VerifyNotNull(query);
            mItems.Add(query);
        }
        #endregion

        #region Internal Members

        /// <summary>
        /// Retrieves the conditions and nested queries.
        /// </summary>
        internal ArrayList Items
        {
            get { return mItems; }
        }
        #endregion
    }

    /// <summary>
    /// One condition: connector, field, comparison and values.
    /// </summary>
    [Serializable]
    internal class Condition
    {
        internal SqlConnector Connector;
        internal FieldMapping Field;
        internal SqlOperator Operator;
        internal ArrayList Values = new ArrayList();

        /// <summary>
        /// Constructs a condition; values given as one array are spread, and each is converted to the type of the field.
        /// </summary>
        internal Condition(SqlConnector connector, FieldMapping field, SqlOperator op, object[] values)
        {
            Connector = connector;
            Field = field;
            Operator = op;
            foreach(object value in (values == null ? new object[]{null} : values))
            {
                if(value is Array && !(value is string))
                {
                    foreach(object item in (Array)value) Values.Add(field.ConvertValue(item));
                }
                else
                {
                    Values.Add(field.ConvertValue(value));
                }
            }
        }
    }
}
