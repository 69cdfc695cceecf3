#region Using
using System;
using System.Data.Common;
using System.Data.OleDb;

#endregion

namespace DataQuicker.Framework
{
    /// <summary>
    /// The data provider of Microsoft Access (Jet), through System.Data.OleDb; a generated key is read back
    /// with SELECT @@IDENTITY on the same connection.
    /// </summary>
    public class JetProvider : Provider
    {
        /// <summary>
        /// Constructs with the default provider name of JetProvider in DataQuicker.config.
        /// </summary>
        public JetProvider()
        {
        }

        /// <summary>
        /// Constructs with a provider name.
        /// </summary>
        /// <param name="providerName">The provider name declared in DataQuicker.config.</param>
        public JetProvider(string providerName) : base(providerName)
        {
        }

        /// <summary>
        /// Retrieves the OleDb factory.
        /// </summary>
        protected override DbProviderFactory Factory
        {
            get { return OleDbFactory.Instance; }
        }

        /// <summary>
        /// Creates the schema reader of Access.
        /// </summary>
        internal override DbSchema CreateDbSchema()
        {
            return new JetDbSchema();
        }
    }
}
