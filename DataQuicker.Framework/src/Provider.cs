#region Using
using System;
using System.Collections;
using System.Data;
using System.Data.Common;

#endregion

namespace DataQuicker.Framework
{
    /// <summary>
    /// The base class of the data providers: runs the statements of <see cref="SqlAnalyzer"/> against the
    /// database of a provider declared in DataQuicker.config, alone or inside a transaction.
    /// </summary>
    public abstract class Provider
    {
        #region Private Members

        // The database schemas of the providers, by provider name.
        private static DbSchemaCollection mDbSchemas = new DbSchemaCollection();

        // The name and connection string of the provider in DataQuicker.config.
        private string mProviderName;
        private string mConnectionString;

        // The connection and transaction between BeginTrans and Commit or Rollback.
        private DbConnection mConnection;
        private DbTransaction mTransaction;

        // The last statement run.
        private string mSql = "";

        // Builds the statements.
        private SqlAnalyzer mAnalyzer = new SqlAnalyzer();
        #endregion

        #region Constructors

        /// <summary>
        /// Constructs with the default provider name of this provider type.
        /// </summary>
        protected Provider()
        {
            Initialize(Configuration.DefaultProviders.GetProviderName(GetType()));
        }

        /// <summary>
        /// Constructs with a provider name.
        /// </summary>
        /// <param name="providerName">The provider name declared in DataQuicker.config.</param>
        protected Provider(string providerName)
        {
            Initialize(providerName);
        }

        /// <summary>
        /// Takes the connection string of the provider name.
        /// </summary>
        private void Initialize(string providerName)
        {
            mProviderName = providerName;
            mConnectionString = ProviderBroker.GetConnectionString(providerName);
            if(mConnectionString == null) throw new DQException("10054", providerName);
        }
        #endregion

        #region Public Members

        /// <summary>
        /// Retrieves the database schemas of the providers.
        /// </summary>
        public static DbSchemaCollection DbSchemas
        {
            get { return mDbSchemas; }
        }

        /// <summary>
        /// Retrieves the last statement run.
        /// </summary>
        public string Sql
        {
            get { return mSql; }
        }

        /// <summary>
        /// Selects the rows that the conditions and query of an object find, with its associated objects joined.
        /// </summary>
        /// <param name="entity">The persistent object.</param>
        /// <param name="fields">The fields to select; with none, the aggregates if any, else all fields.</param>
        /// <returns>The rows.</returns>
        public DataTable Select(EntityMapping entity, params FieldMapping[] fields)
        {
            return (DataTable)Execute(CommandType.Text, mAnalyzer.Select(entity, fields, false, -1), mAnalyzer.Parameters, ExecuteMode.Table);
        }

        /// <summary>
        /// Inserts an object: gives its key a value by its policy, writes the key of each associated object,
        /// which must exist, and marks it existing.
        /// </summary>
        /// <param name="entity">The persistent object.</param>
        public void Insert(TableMapping entity)
        {
            entity.CheckDisposed();
            foreach(EntityMapping association in entity.Associations)
            {
                if(!association.Exist && association.PrimaryKey != null && !association.PrimaryKey.IsNull)
                {
                    Retrieve(association, false);
                }
                if(!association.Exist) throw new DQException("10053", association.GetType().Name);
            }
            FieldMapping key = entity.PrimaryKey;
            PKType policy = key == null ? PKType.None : key.mEntry.PrimaryKey.Type;
            if(policy == PKType.Guid && key.IsNull)
            {
                key.Value = Guid.NewGuid().ToString();
            }
            else if(policy == PKType.DQIncrease && key.IsNull)
            {
                key.Value = NextId(entity.Entry.MappingName);
            }
            object identity = Execute(CommandType.Text, mAnalyzer.Insert(entity), mAnalyzer.Parameters,
                policy == PKType.DBGen ? ExecuteMode.Identity : ExecuteMode.NonQuery);
            if(policy == PKType.DBGen) key.Load(identity);
            entity.SetExist(true);
        }

        /// <summary>
        /// Updates an object by its key.
        /// </summary>
        /// <param name="entity">The persistent object.</param>
        public void Update(TableMapping entity)
        {
            Execute(CommandType.Text, mAnalyzer.Update(entity), mAnalyzer.Parameters, ExecuteMode.NonQuery);
        }

        /// <summary>
        /// Deletes an object by its key and marks it not existing.
        /// </summary>
        /// <param name="entity">The persistent object.</param>
        public void Delete(TableMapping entity)
        {
            Execute(CommandType.Text, mAnalyzer.Delete(entity), mAnalyzer.Parameters, ExecuteMode.NonQuery);
            entity.SetExist(false);
        }

        /// <summary>
        /// Deletes the rows that the conditions and query of an object find.
        /// </summary>
        /// <param name="entity">The persistent object.</param>
        public void DeleteByQuery(TableMapping entity)
        {
            Execute(CommandType.Text, mAnalyzer.DeleteByQuery(entity), mAnalyzer.Parameters, ExecuteMode.NonQuery);
        }

        /// <summary>
        /// Loads an object, with its explicit associations.
        /// </summary>
        /// <param name="entity">The persistent object.</param>
        public void Retrieve(EntityMapping entity)
        {
            Retrieve(entity, true);
        }

        /// <summary>
        /// Loads an object by its primary key, or by the fields that hold a value when it has no key.
        /// </summary>
        /// <param name="entity">The persistent object.</param>
        /// <param name="loadAssociations">Loads the explicit associations too if true.</param>
        public void Retrieve(EntityMapping entity, bool loadAssociations)
        {
            FieldMapping key = entity.PrimaryKey;
            string sql = (key == null) ? mAnalyzer.LoadObjectByUniqueKey(entity) : mAnalyzer.LoadObjectByPrimaryKey(entity);
            DataTable table = (DataTable)Execute(CommandType.Text, sql, mAnalyzer.Parameters, ExecuteMode.Table);
            entity.SetExist(table.Rows.Count > 0);
            if(!entity.Exist) return;
            DataRow row = table.Rows[0];
            foreach(FieldMapping field in entity.Fields)
            {
                field.Load(row[SqlAnalyzer.ColumnAlias(field)]);
            }
            foreach(EntityMapping association in entity.Associations)
            {
                association.PrimaryKey.Load(row[association.Association.ForeignKeyFieldName]);
                association.SetExist(false);
                if(loadAssociations && association.Association.IsExplicit && !association.PrimaryKey.IsNull)
                {
                    Retrieve(association, true);
                }
            }
        }

        /// <summary>
        /// Opens a connection and begins a transaction that the following calls run in.
        /// </summary>
        public void BeginTrans()
        {
            if(mTransaction != null) return;
            mConnection = Open();
            mTransaction = mConnection.BeginTransaction();
        }

        /// <summary>
        /// Commits the transaction and closes its connection.
        /// </summary>
        public void Commit()
        {
            if(mTransaction == null) return;
            try
            {
                mTransaction.Commit();
            }
            finally
            {
                EndTrans();
            }
        }

        /// <summary>
        /// Rolls the transaction back and closes its connection; does nothing without a transaction.
        /// </summary>
        public void Rollback()
        {
            if(mTransaction == null) return;
            try
            {
                mTransaction.Rollback();
            }
            finally
            {
                EndTrans();
            }
        }
        #endregion

        #region Protected and Internal Members

        /// <summary>
        /// Retrieves the factory of the connections, commands and adapters of the database.
        /// </summary>
        protected abstract DbProviderFactory Factory { get; }

        /// <summary>
        /// Creates the database schema reader of this provider type.
        /// </summary>
        internal abstract DbSchema CreateDbSchema();

        /// <summary>
        /// Runs an insert and reads back the key that the database generated, on the same connection.
        /// </summary>
        /// <param name="command">The insert command.</param>
        /// <returns>The key.</returns>
        protected virtual object InsertIdentity(DbCommand command)
        {
            command.ExecuteNonQuery();
            command.Parameters.Clear();
            command.CommandText = "SELECT @@IDENTITY";
            return command.ExecuteScalar();
        }

        /// <summary>
        /// Runs a statement, inside the transaction when one is open, else on a connection of its own.
        /// </summary>
        /// <param name="commandType">The command type.</param>
        /// <param name="commandText">The statement.</param>
        /// <param name="parameters">The values of the parameters @p0, @p1, ...; may be null.</param>
        /// <param name="mode">What to run and return.</param>
        /// <returns>The rows affected, the scalar, the table or the generated key.</returns>
        internal object Execute(CommandType commandType, string commandText, IList parameters, ExecuteMode mode)
        {
            mSql = commandText;
            DbConnection connection = (mTransaction != null) ? mConnection : Open();
            try
            {
                DbCommand command = connection.CreateCommand();
                command.Transaction = mTransaction;
                command.CommandType = commandType;
                command.CommandText = commandText;
                for(int i = 0; parameters != null && i < parameters.Count; i++)
                {
                    DbParameter parameter = command.CreateParameter();
                    parameter.ParameterName = "@p" + i;
                    parameter.Value = (parameters[i] == null) ? DBNull.Value : parameters[i];
                    command.Parameters.Add(parameter);
                }
                switch(mode)
                {
                    case ExecuteMode.NonQuery:
                        return command.ExecuteNonQuery();
                    case ExecuteMode.Scalar:
                        return command.ExecuteScalar();
                    case ExecuteMode.Identity:
                        return InsertIdentity(command);
                    default:
                        DbDataAdapter adapter = Factory.CreateDataAdapter();
                        adapter.SelectCommand = command;
                        DataTable table = new DataTable();
                        adapter.Fill(table);
                        return table;
                }
            }
            finally
            {
                if(mTransaction == null) connection.Close();
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Opens a new connection.
        /// </summary>
        private DbConnection Open()
        {
            DbConnection connection = Factory.CreateConnection();
            connection.ConnectionString = mConnectionString;
            connection.Open();
            return connection;
        }

        /// <summary>
        /// Closes the connection of the transaction.
        /// </summary>
        private void EndTrans()
        {
            mConnection.Close();
            mConnection = null;
            mTransaction = null;
        }

        /// <summary>
        /// Counts the key of a table up in table DQID and returns it.
        /// </summary>
        private int NextId(string tableName)
        {
            ArrayList parameters = new ArrayList(new object[]{tableName});
            if((int)Execute(CommandType.Text, "UPDATE [DQID] SET [ID]=[ID]+1 WHERE [TableName]=@p0", parameters, ExecuteMode.NonQuery) == 0)
            {
                Execute(CommandType.Text, "INSERT INTO [DQID] ([TableName], [ID]) VALUES (@p0, 1)", parameters, ExecuteMode.NonQuery);
            }
            return Convert.ToInt32(Execute(CommandType.Text, "SELECT [ID] FROM [DQID] WHERE [TableName]=@p0", parameters, ExecuteMode.Scalar));
        }
        #endregion
    }

    /// <summary>
    /// What <see cref="Provider.Execute"/> runs and returns.
    /// </summary>
    internal enum ExecuteMode
    {
        NonQuery,
        Scalar,
        Table,
        Identity
    }

    /// <summary>
    /// The database schemas of the providers, by provider name.
    /// </summary>
    public class DbSchemaCollection
    {
        // The schemas by provider name.
        private Hashtable mSchemas = Hashtable.Synchronized(new Hashtable());

        /// <summary>
        /// Retrieves the schema of a provider, created by the provider type on the first call.
        /// </summary>
        /// <param name="providerName">The provider name.</param>
        /// <returns>The schema.</returns>
        public DbSchema GetDbSchema(string providerName)
        {
            DbSchema schema = Find(providerName);
            if(schema == null)
            {
                Provider provider = ProviderBroker.CreateProvider(providerName);
                if(provider == null) throw new DQException("10054", providerName);
                schema = provider.CreateDbSchema();
                mSchemas[providerName] = schema;
            }
            return schema;
        }

        /// <summary>
        /// Retrieves the schema of a provider, null when none was created.
        /// </summary>
        internal DbSchema Find(string providerName)
        {
            return (providerName == null) ? null : mSchemas[providerName] as DbSchema;
        }
    }
}
