#region Using
using System;
using System.Data.Common;
using System.Data.SqlClient;

#endregion

namespace DataQuicker.Framework
{
    /// <summary>
    /// The data provider of Microsoft SQL Server, through System.Data.SqlClient.
    /// </summary>
    public class SqlProvider : Provider
    {
        /// <summary>
        /// Constructs with the default provider name of SqlProvider in DataQuicker.config.
        /// </summary>
        public SqlProvider()
        {
        }

        /// <summary>
        /// Constructs with a provider name.
        /// </summary>
        /// <param name="providerName">The provider name declared in DataQuicker.config.</param>
        public SqlProvider(string providerName) : base(providerName)
        {
        }

        /// <summary>
        /// Retrieves the SqlClient factory.
        /// </summary>
        protected override DbProviderFactory Factory
        {
            get { return SqlClientFactory.Instance; }
        }

        /// <summary>
        /// Creates the schema reader of SQL Server.
        /// </summary>
        internal override DbSchema CreateDbSchema()
        {
            return new SqlDbSchema();
        }

        /// <summary>
        /// Runs the insert and SCOPE_IDENTITY() in one batch, so the key is the one of this insert.
        /// </summary>
        protected override object InsertIdentity(DbCommand command)
        {
            command.CommandText += ";SELECT SCOPE_IDENTITY()";
            return command.ExecuteScalar();
        }
    }
}
