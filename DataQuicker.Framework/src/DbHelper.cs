#region Using
using System;
using System.Data;

#endregion

namespace DataQuicker.Framework
{
    /// <summary>
    /// Runs plain statements on a provider, inside its transaction when one is open.
    /// </summary>
    public sealed class DbHelper
    {
        // Prohibited to create instance.
        private DbHelper(){}

        /// <summary>
        /// Runs a statement and returns the number of rows affected.
        /// </summary>
        public static int ExecuteNonQuery(Provider provider, CommandType commandType, string commandText)
        {
            return (int)provider.Execute(commandType, commandText, null, ExecuteMode.NonQuery);
        }

        /// <summary>
        /// Runs a query and returns its rows.
        /// </summary>
        public static DataTable ExecuteDataTable(Provider provider, CommandType commandType, string commandText)
        {
            return (DataTable)provider.Execute(commandType, commandText, null, ExecuteMode.Table);
        }

        /// <summary>
        /// Runs a query and returns the first column of its first row.
        /// </summary>
        public static object ExecuteScalar(Provider provider, CommandType commandType, string commandText)
        {
            return provider.Execute(commandType, commandText, null, ExecuteMode.Scalar);
        }
    }
}
