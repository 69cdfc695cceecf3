#region Using
using System;
using System.Data;
using System.Data.OleDb;

#endregion

namespace DataQuicker.Framework
{
    /// <summary>
    /// The schema of a database read with OleDb: tables and views, columns and primary keys, in the tables
    /// TablesSchema, ColumnsSchema and PrimaryKeysSchema of <see cref="DatabaseSchema"/>.
    /// </summary>
    public abstract class DbSchema
    {
        // The schema, null until Initialize.
        private DataSet mDatabaseSchema;

        /// <summary>
        /// Retrieves the schema: TablesSchema (TableName, TableType), ColumnsSchema (TableName, ColumnName,
        /// Type, Length) and PrimaryKeysSchema (TableName, ColumnName).
        /// </summary>
        protected DataSet DatabaseSchema
        {
            get { return mDatabaseSchema; }
        }

        /// <summary>
        /// Reads the schema of a database.
        /// </summary>
        /// <param name="oleConnectionString">The OLE DB connection string of the database.</param>
        public void Initialize(string oleConnectionString)
        {
            DataSet schema = new DataSet("DatabaseSchema");
            DataTable tables = schema.Tables.Add("TablesSchema");
            tables.Columns.Add("TableName", typeof(string));
            tables.Columns.Add("TableType", typeof(string));
            DataTable columns = schema.Tables.Add("ColumnsSchema");
            columns.Columns.Add("TableName", typeof(string));
            columns.Columns.Add("ColumnName", typeof(string));
            columns.Columns.Add("Type", typeof(int));
            columns.Columns.Add("Length", typeof(int));
            DataTable keys = schema.Tables.Add("PrimaryKeysSchema");
            keys.Columns.Add("TableName", typeof(string));
            keys.Columns.Add("ColumnName", typeof(string));

            using(OleDbConnection connection = new OleDbConnection(oleConnectionString))
            {
                connection.Open();
                foreach(DataRow row in connection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null).Rows)
                {
                    string type = row["TABLE_TYPE"].ToString();
                    if(type == "TABLE" || type == "VIEW") tables.Rows.Add(row["TABLE_NAME"], type);
                }
                foreach(DataRow row in connection.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, null).Rows)
                {
                    object length = row["CHARACTER_MAXIMUM_LENGTH"];
                    columns.Rows.Add(row["TABLE_NAME"], row["COLUMN_NAME"], Convert.ToInt32(row["DATA_TYPE"]),
                        (length is DBNull) ? -1 : Convert.ToInt32(length));
                }
                foreach(DataRow row in connection.GetOleDbSchemaTable(OleDbSchemaGuid.Primary_Keys, null).Rows)
                {
                    keys.Rows.Add(row["TABLE_NAME"], row["COLUMN_NAME"]);
                }
            }
            mDatabaseSchema = schema;
        }

        /// <summary>
        /// Retrieves the field class for an OleDb data type value; throws <see cref="DQException"/> for one it
        /// cannot map.
        /// </summary>
        /// <param name="dataTypeValue">The value of <see cref="OleDbType"/>.</param>
        /// <returns>typeof(FInt), typeof(FString), typeof(FDateTime) or typeof(FDecimal).</returns>
        public abstract Type DataTypeValue2DQType(int dataTypeValue);

        /// <summary>
        /// Retrieves the maximum length of a text column, -1 when unknown.
        /// </summary>
        internal int GetColumnLength(string tableName, string columnName)
        {
            if(mDatabaseSchema == null) return -1;
            foreach(DataRow row in mDatabaseSchema.Tables["ColumnsSchema"].Rows)
            {
                if((string)row["TableName"] == tableName && (string)row["ColumnName"] == columnName) return (int)row["Length"];
            }
            return -1;
        }
    }

    /// <summary>
    /// The schema of a SQL Server database, read through the SQL Server OLE DB provider.
    /// </summary>
    public class SqlDbSchema : DbSchema
    {
        /// <summary>
        /// Maps int, smallint, tinyint and bit to FInt; char, varchar, nchar, nvarchar, text, ntext and
        /// uniqueidentifier to FString; datetime to FDateTime; money, decimal, numeric, float and real to FDecimal.
        /// </summary>
        public override Type DataTypeValue2DQType(int dataTypeValue)
        {
            switch((OleDbType)dataTypeValue)
            {
                case OleDbType.Integer: case OleDbType.SmallInt: case OleDbType.UnsignedTinyInt: case OleDbType.Boolean:
                    return typeof(FInt);
                case OleDbType.Char: case OleDbType.WChar: case OleDbType.Guid:
                    return typeof(FString);
                case OleDbType.DBTimeStamp:
                    return typeof(FDateTime);
                case OleDbType.Currency: case OleDbType.Numeric: case OleDbType.Double: case OleDbType.Single:
                    return typeof(FDecimal);
            }
            throw new DQException("10056", dataTypeValue.ToString());
        }
    }

    /// <summary>
    /// The schema of an Access database, read through the Jet OLE DB provider.
    /// </summary>
    public class JetDbSchema : DbSchema
    {
        /// <summary>
        /// Maps Long, Integer, Byte and Yes/No to FInt; Text, Memo and Replication ID to FString; Date/Time
        /// to FDateTime; Currency, Decimal, Double and Single to FDecimal.
        /// </summary>
        public override Type DataTypeValue2DQType(int dataTypeValue)
        {
            switch((OleDbType)dataTypeValue)
            {
                case OleDbType.Integer: case OleDbType.SmallInt: case OleDbType.UnsignedTinyInt: case OleDbType.Boolean:
                    return typeof(FInt);
                case OleDbType.WChar: case OleDbType.Guid:
                    return typeof(FString);
                case OleDbType.Date:
                    return typeof(FDateTime);
                case OleDbType.Currency: case OleDbType.Numeric: case OleDbType.Double: case OleDbType.Single:
                    return typeof(FDecimal);
            }
            throw new DQException("10056", dataTypeValue.ToString());
        }
    }
}
