#region Using
using System;

#endregion

namespace DataQuicker.Framework
{
    /// <summary>
    /// The base class of the persistence fields: holds a column value, null for NULL, and sets conditions on the column.
    /// </summary>
    [Serializable]
    public abstract class FieldMapping
    {
        #region Private Members

        // The value; null stands for a database NULL.
        private object mValue;

        // The persistent object that owns this field, set by PersistenceBuilder.
        internal EntityMapping mEntity;

        // The mapping of the property that holds this field, set by PersistenceBuilder.
        internal FieldEntry mEntry;
        #endregion

        #region Public Members

        /// <summary>
        /// Retrieves or sets the value; setting converts it to the field's type and validates it.
        /// </summary>
        public object Value
        {
            get { return mValue; }
            set { SetValue(value); }
        }

        /// <summary>
        /// Evaluates if the value is NULL.
        /// </summary>
        public bool IsNull
        {
            get { return mValue == null; }
        }

        /// <summary>
        /// Takes over the value of another field; the field object itself stays in place.
        /// </summary>
        /// <param name="field">The field to copy the value from.</param>
        public void Replace(FieldMapping field)
        {
            if(field == this) return;
            SetValue(field == null ? null : field.mValue);
        }

        /// <summary>
        /// Sets an equality condition on this field.
        /// </summary>
        /// <param name="value">The value.</param>
        public void SetCondition(object value)
        {
            SetCondition(SqlConnector.And, SqlOperator.Equality, value);
        }

        /// <summary>
        /// Sets a condition on this field, joined by AND to the conditions before it.
        /// </summary>
        /// <param name="op">The comparison.</param>
        /// <param name="values">The values; one array may hold them all.</param>
        public void SetCondition(SqlOperator op, params object[] values)
        {
            SetCondition(SqlConnector.And, op, values);
        }

        /// <summary>
        /// Sets a condition on this field.
        /// </summary>
        /// <param name="connector">Joins the condition to the conditions before it.</param>
        /// <param name="op">The comparison.</param>
        /// <param name="values">The values; one array may hold them all.</param>
        public void SetCondition(SqlConnector connector, SqlOperator op, params object[] values)
        {
            Entity.CheckDisposed();
            Entity.Root.mConditions.AddCondition(connector, this, op, values);
        }

        /// <summary>
        /// Resets the field.
        /// </summary>
        public abstract void Reset();
        #endregion

        #region Internal Members

        /// <summary>
        /// Converts a value to the type this field holds; DBNull becomes null.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The converted value.</returns>
        internal virtual object ConvertValue(object value)
        {
            return value is DBNull ? null : value;
        }

        /// <summary>
        /// Converts, validates when <see cref="Configuration.IsValidateDataOnTime"/>, and stores a value.
        /// </summary>
        /// <param name="value">The value.</param>
        protected void SetValue(object value)
        {
            value = ConvertValue(value);
            if(Configuration.IsValidateDataOnTime && mEntry != null)
            {
                mEntry.Validate(this, value);
            }
            mValue = value;
        }

        /// <summary>
        /// Stores a value read from the database, without validation.
        /// </summary>
        /// <param name="value">The value.</param>
        internal void Load(object value)
        {
            mValue = ConvertValue(value);
        }

        /// <summary>
        /// Retrieves the owner; a field that no persistent object holds cannot take conditions.
        /// </summary>
        internal EntityMapping Entity
        {
            get
            {
                if(mEntity == null) throw new DQException("10057", GetType().Name);
                return mEntity;
            }
        }

        /// <summary>
        /// Retrieves the column name qualified by the table name: [Table].[Column].
        /// </summary>
        internal string QualifiedName
        {
            get { return "[" + Entity.Entry.MappingName + "].[" + mEntry.ColumnName + "]"; }
        }
        #endregion
    }

    /// <summary>
    /// A persistence field that holds an int.
    /// </summary>
    [Serializable]
    public class FInt : FieldMapping
    {
        /// <summary>
        /// Retrieves or sets the value; 0 when NULL.
        /// </summary>
        public new int Value
        {
            get { return IsNull ? 0 : (int)base.Value; }
            set { SetValue(value); }
        }

        /// <summary>
        /// Assigns a value: field += value replaces the value of the field.
        /// </summary>
        public static FInt operator +(FInt field, int value)
        {
            field.Value = value;
            return field;
        }

        /// <summary>
        /// Retrieves the value.
        /// </summary>
        public static explicit operator int(FInt field)
        {
            return field.Value;
        }

        /// <summary>
        /// Clears the value.
        /// </summary>
        public override void Reset()
        {
            Load(null);
        }

        internal override object ConvertValue(object value)
        {
            value = base.ConvertValue(value);
            return value == null ? null : (object)Convert.ToInt32(value);
        }
    }

    /// <summary>
    /// A persistence field that holds a string.
    /// </summary>
    [Serializable]
    public class FString : FieldMapping
    {
        /// <summary>
        /// Retrieves or sets the value; null when NULL.
        /// </summary>
        public new string Value
        {
            get { return (string)base.Value; }
            set { SetValue(value); }
        }

        /// <summary>
        /// Assigns a value: field += value replaces the value of the field.
        /// </summary>
        public static FString operator +(FString field, string value)
        {
            field.Value = value;
            return field;
        }

        /// <summary>
        /// Retrieves the value.
        /// </summary>
        public static explicit operator string(FString field)
        {
            return field.Value;
        }

        /// <summary>
        /// Clears the value.
        /// </summary>
        public override void Reset()
        {
            Load(null);
        }

        internal override object ConvertValue(object value)
        {
            value = base.ConvertValue(value);
            return value == null ? null : value.ToString();
        }
    }

    /// <summary>
    /// A persistence field that holds a DateTime; a string given to it is read as a date.
    /// </summary>
    [Serializable]
    public class FDateTime : FieldMapping
    {
        /// <summary>
        /// Retrieves or sets the value; DateTime.MinValue when NULL.
        /// </summary>
        public new DateTime Value
        {
            get { return IsNull ? DateTime.MinValue : (DateTime)base.Value; }
            set { SetValue(value); }
        }

        /// <summary>
        /// Assigns a value: field += value replaces the value of the field.
        /// </summary>
        public static FDateTime operator +(FDateTime field, DateTime value)
        {
            field.Value = value;
            return field;
        }

        /// <summary>
        /// Clears the value.
        /// </summary>
        public override void Reset()
        {
            Load(null);
        }

        internal override object ConvertValue(object value)
        {
            value = base.ConvertValue(value);
            if(value is string) return DateTime.Parse((string)value, System.Globalization.CultureInfo.InvariantCulture);
            return value == null ? null : (object)Convert.ToDateTime(value);
        }
    }

    /// <summary>
    /// A persistence field that holds a decimal.
    /// </summary>
    [Serializable]
    public class FDecimal : FieldMapping
    {
        /// <summary>
        /// Retrieves or sets the value; 0 when NULL.
        /// </summary>
        public new decimal Value
        {
            get { return IsNull ? 0M : (decimal)base.Value; }
            set { SetValue(value); }
        }

        /// <summary>
        /// Assigns a value: field += value replaces the value of the field.
        /// </summary>
        public static FDecimal operator +(FDecimal field, decimal value)
        {
            field.Value = value;
            return field;
        }

        /// <summary>
        /// Clears the value.
        /// </summary>
        public override void Reset()
        {
            Load(null);
        }

        internal override object ConvertValue(object value)
        {
            value = base.ConvertValue(value);
            return value == null ? null : (object)Convert.ToDecimal(value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
