/*
 * Generates C# source for a DataQuicker entity class from a database schema. GetSchema loads a
 * DataSet holding TablesSchema, ColumnsSchema and PrimaryKeysSchema tables through the DbSchema
 * chosen by DatabaseType. GetTablesAndViewsList lists those tables as "[TABLE] name" or "[VIEW]
 * name" entries. Generate takes one such entry, strips its prefix, stores the table, namespace,
 * provider and class names in fields, then concatenates the header, property declarations, factory
 * methods and closing braces. GetSchema must run before the other two, and the Create methods read
 * the fields that Generate sets.
 */
using System;
using System.Data;
using System.Reflection;
using System.Collections.Specialized;
using System.Text;
using DataQuicker.Framework;

namespace DataQuicker.Tool
{

	/// <summary>
	/// Summary description for CodeGenerator.
	/// </summary>
	public class CodeGenerator
	{
		#region Fields

		/// <summary>
		/// Holds the schema DataSet filled by GetSchema and is null until then; every lookup by
		/// table name in this class reads it.
		/// </summary>
		private DataSet mSchema;
		private string mNameSpace = "";
		private string mClassName = "";
		private string mTableName = "";
		private string mProviderName = "";
		/// <summary>
		/// Stored without the "PKType." prefix; the PrimaryKeyType getter adds it, so this default
		/// is emitted as PKType.DQIncrease.
		/// </summary>
		private string mPrimaryKeyType = "DQIncrease";
		/// <summary>
		/// Chooses which DbSchema class CommonKit.GetDbSchema creates, both for loading the schema
		/// and for mapping column type codes to framework types.
		/// </summary>
		private DbType mDatabaseType = DbType.MSSQL;

		#endregion


		#region Properties

		/// <summary>
		/// Gets or sets the declaring assembly name.
		/// </summary>
		public string NameSpace
		{
			get { return mNameSpace; }
			set { this.mNameSpace = value; }
		}

		/// <summary>
		/// Gets or sets the database type.
		/// </summary>
		public DbType DatabaseType
		{
			get { return mDatabaseType; }
			set { this.mDatabaseType = value; }
		}

		/// <summary>
		/// Gets or sets the entity's reflected table name.
		/// </summary>
		public string TableName
		{
			get { return mTableName; }
			set { this.mTableName = value; }
		}

		/// <summary>
		/// Gets or sets the entity's class name.
		/// </summary>
		public string ClassName
		{
			get { return mClassName; }
			// The name is normalized on the way in: "order detail" becomes "OrderDetail", since
			// each space-separated word gets an upper-case first letter and the spaces are
			// dropped.
			set { this.mClassName = DataQuicker.Tool.CommonKit.GetVariableName(value); }
		}

		/// <summary>
		/// Gets or sets the entity's provider name.
		/// </summary>
		public string ProviderName
		{
			get { return mProviderName; }
			set { this.mProviderName = value; }
		}

		/// <summary>
		/// Gets or sets the entity's primary key type.
		/// </summary>
		public string PrimaryKeyType
		{
			// The getter adds the prefix, so assigning a value read from here back to this
			// property stores "PKType.PKType.DQIncrease".
			get { return "PKType." + mPrimaryKeyType; }
			set { this.mPrimaryKeyType = value; }
		}

		#endregion


		#region Constructors

		/// <summary>
		/// Initializes a new instance of the CodeGenerator class.
		/// </summary>
		public CodeGenerator()
		{
		}

		#endregion


		#region Public Methods

		/// <summary>
		/// Gets the schema of an database where from the connection.
		/// </summary>
		/// <param name="connectionString">A form of value typed string that represents the origin of database.</param>
		public void GetSchema(string connectionString)
		{
			Check.VerifyNotNull( connectionString );

			DbSchema dbSchema = CommonKit.GetDbSchema( this.DatabaseType );
			dbSchema.Initialize(connectionString);
			Type type = typeof(DbSchema);
			// DatabaseSchema is non-public, so it is read by reflection after Initialize has run;
			// the result is null if the property does not hold a DataSet.
			this.mSchema = type.InvokeMember("DatabaseSchema", BindingFlags.NonPublic | BindingFlags.GetProperty | BindingFlags.Instance, null, dbSchema, null) as DataSet;
		}

		/// <summary>
		/// Gets the table and view list.
		/// </summary>
		/// <returns>The data represents the tables and views.</returns>
		public StringCollection GetTablesAndViewsList()
		{
			// Before GetSchema has run there is no list, and callers get null rather than an empty
			// collection.
			if( this.mSchema == null ) 	return null;

			StringCollection col = new StringCollection(); 
		
			foreach( DataRow dr in this.mSchema.Tables["TablesSchema"].Rows )
			{
				string name = dr["TableName"].ToString();
				// Any TableType containing "VIEW" counts as a view; the bracketed prefix added
				// here is what GetTableName later strips.
				if( dr["TableType"].ToString().IndexOf("VIEW") != -1 )
				{
					col.Add("[VIEW] " + name);
				}
				else
				{
					col.Add("[TABLE] " + name);
				}
			}

			return col;
		}

		/// <summary>
		/// Generates the code of persistent object.
		/// </summary>
		/// <param name="selectedText">The selected text.</param>
		/// <param name="nameSpace">The name of namespace.</param>
		/// <returns>The data of persistent object code.</returns>
		public string Generate( string selectedText, string nameSpace, string providerName )
		{
			string tableName = this.GetTableName(selectedText);
			// Single quotes are doubled for DataTable.Select expression syntax, so a table named
			// O'Hara gives the filter TableName='O''Hara'.
			string filter = string.Format( "TableName='{0}'", tableName.Replace("'", "''") ); 


			// These fields must be set before the Create methods run, because CreateHeader,
			// CreateConstructor and IsPrimaryKey read them instead of taking parameters.
			this.TableName			= tableName;
			this.NameSpace			= nameSpace;
			this.ProviderName	= providerName;

			this.GetClassName(tableName);
			
			// mSchema must already be loaded by GetSchema; this method does not check it for null.
			DataRow[] drows = this.mSchema.Tables["ColumnsSchema"].Select(filter);

			StringBuilder header = this.CreateHeader();
			StringBuilder declaration = this.CreateDeclaration(drows);
			StringBuilder constructor = this.CreateConstructor();
			StringBuilder end = this.CreateEnd();

			// The header opens the namespace and class, and CreateEnd supplies the two closing
			// braces, so the pieces form one source file only in this order.
			return header.ToString() + declaration.ToString() + constructor.ToString() + end.ToString();
		}


		#endregion


		#region Protected Methods

		#region Get

		protected virtual void GetClassName(string tableName)
		{
			this.ClassName = tableName;
		}

		protected virtual string GetTableName(string selectedText)
		{
			// Example: in "[VIEW] Orders" the marker "] " is at index 5, so Substring(7) yields
			// "Orders". Text without the marker gives -1 and Substring(1), which drops only the
			// first character.
			int pos = selectedText.IndexOf( "] " );
			return selectedText.Substring( pos + 2 );
		}

		#endregion


		#region Create

		protected virtual StringBuilder CreateHeader()
		{
			StringBuilder buf = new StringBuilder();
			
			#region Copyright

			buf.Append( "/******************************************************************************************************************\r\n" );
			buf.Append( "* The source code generated by DataQuicker tool v0.9. The entity class is based on DataQuicker framework.\r\n" );
			buf.Append( "* Author: Cysanix\r\n" );
			buf.Append( "* Date: " ); buf.Append( DateTime.Now.ToShortDateString() ); buf.Append( "\r\n" );
			buf.Append( "* Mail: author@mail.example\r\n" );
			buf.Append( "* Blog: blog.example\r\n" );
			buf.Append( "******************************************************************************************************************/\r\n" );
			
			#endregion

			buf.Append( "\r\n" );

			buf.Append( "using System;\r\n");
			buf.Append( "using DataQuicker.Framework;\r\n\r\n" );

			// When Kit.IsEmpty reports the namespace as empty, the generated code uses
			// DataQuicker.Entities.
			string nameSpace = ( Kit.IsEmpty(this.NameSpace) ? "DataQuicker.Entities" : this.NameSpace );
			buf.Append( "namespace " + nameSpace + "\r\n" );
			// IsTable is false for views and also for names not found exactly once in
			// TablesSchema, so both of those cases get ViewMapping.
			string mappingType = this.IsTable ? ": TableMapping" : ": ViewMapping";
			buf.Append( "{\r\n" );
			buf.AppendFormat( "\t[Serializable, Entity(\"{0}\"), Provider(\"{1}\")]\r\n", this.TableName, this.ProviderName );
			buf.Append( "\tpublic class " + this.ClassName + mappingType + "\r\n" );
			buf.Append( "\t{\r\n" );
			buf.Append( "\t\tpublic " + this.ClassName + "(){}\r\n" );

			return buf;
		}

		protected virtual StringBuilder CreateDeclaration(DataRow[] drows)
		{
			StringBuilder buf = new StringBuilder();
			buf.Append( "\r\n\t\t#region Properties" );

			DbSchema dbSchema = CommonKit.GetDbSchema(this.DatabaseType);

			foreach( DataRow drow in drows )
			{
				string columnName = drow["ColumnName"].ToString();
				string variable = DataQuicker.Tool.CommonKit.GetVariableName(columnName);
				// Type holds the provider's numeric type code, which the DbSchema maps to a
				// framework type whose Name is used as both the field type and the property type.
				int type = (int) drow["Type"];
				Type csType = null;

				try
				{
					csType = dbSchema.DataTypeValue2DQType(type);
				}
				catch( DQException )
				{
					// A column whose type code the DbSchema rejects with DQException produces no
					// field and no property at all.
					continue;
				}
				
				
				string dbTypeName = csType.Name;

				// Each mapped column gets a private field named m plus the property name, created
				// with the mapped type's parameterless constructor.
				string firstDeclaration = "\t\tprivate " + dbTypeName + " m" + variable + " = new " + dbTypeName + "();\r\n";

				 
				buf.Append( "\r\n" );
				buf.Append( firstDeclaration );

				string declaration = "\t\t[Field(\"{0}\"){1}]\r\n";
				string pkDeclaration = "";
				
				// A column counts as a key if any PrimaryKeysSchema row matches both the table and
				// the column.
				if( this.IsPrimaryKey(columnName) )
				{
					// With the default key type this yields ", PrimaryKey(PKType.DQIncrease)".
					pkDeclaration = string.Format( ", PrimaryKey({0})", this.PrimaryKeyType );
				}

				buf.AppendFormat(  declaration, columnName, pkDeclaration );
				buf.Append( "\t\tpublic " ); buf.Append( dbTypeName ); buf.Append( " " ); buf.Append( variable ); buf.Append( "\r\n" );
				buf.Append( "\t\t{\r\n" );
				buf.Append( "\t\t\tget\r\n" );
				buf.Append( "\t\t\t{\r\n" );
				buf.Append( "\t\t\t\treturn this.m" + variable + ";\r\n" );
				buf.Append( "\t\t\t}\r\n" );
				buf.Append( "\t\t\tset\r\n" );
				buf.Append( "\t\t\t{\r\n" );
				// The generated setter calls Replace on the existing field instance instead of
				// assigning to the field, so the instance created in the declaration stays in
				// place.
				buf.Append( "\t\t\t\tthis.m" + variable + ".Replace(value);\r\n" );
				buf.Append( "\t\t\t}\r\n" );
				buf.Append( "\t\t}\r\n" );
			}


			buf.Append( "\r\n\t\t#endregion\r\n" );

			return buf;
		}

		protected virtual StringBuilder CreateConstructor()
		{
			StringBuilder buf = new StringBuilder();

			buf.Append( "\r\n" );

			// The parameterless factory is emitted for every table and view.
			buf.AppendFormat( "\t\tpublic static {0} CreateInstance()\r\n", this.mClassName );
			buf.Append( "\t\t{\r\n" );
			buf.AppendFormat( "\t\t\treturn PersistenceBuilder.Instance.CreateInstance(typeof({0})) as {0};\r\n", this.mClassName );
			buf.Append( "\t\t}\r\n\r\n" );

			// Search the primary keys
			string tableName = this.mTableName;
			string filter = string.Format( "TableName='{0}'", tableName.Replace("'", "''") );
			StringBuilder parameters = new StringBuilder();
			StringBuilder arguments = new StringBuilder();
			DataRow[] drows = this.mSchema.Tables["PrimaryKeysSchema"].Select(filter);

			// More than one key column stops generation with an exception; with no key column,
			// only the parameterless factory is emitted.
			if( drows.Length > 1 )
			{
				throw new ApplicationException( "It's probidden to create more than one primary keys on a table.");
			}

			if( drows.Length == 1 )
			{
				DataRow drow = drows[0];
				string columnName = drow["ColumnName"].ToString();
				string pkName = "primaryKey";
				
				Type csType = this.GetPrimaryKeyType(columnName);

				// The key's mapped type is instantiated by reflection so that Kit.ToCSharpType can
				// supply the plain C# type used for the factory parameter.
				FieldMapping fm = csType.InvokeMember("", BindingFlags.CreateInstance, null, null, null ) as FieldMapping;
				Type fmType = Kit.ToCSharpType(fm);
				
				parameters.Append( fmType.Name + " " + pkName );
				arguments.Append( pkName );

				buf.AppendFormat( "\t\tpublic static {0} CreateInstance({1})\r\n", this.mClassName, parameters.ToString() );
				buf.Append( "\t\t{\r\n" );
				buf.AppendFormat( "\t\t\treturn PersistenceBuilder.Instance.CreateInstance(typeof({0}), {1}) as {0};\r\n", this.mClassName, arguments.ToString() );
				buf.Append( "\t\t}\r\n" );
			}

			return buf;
		}

		protected virtual StringBuilder CreateEnd()
		{
			StringBuilder buf = new StringBuilder();
			buf.Append( "\t}\r\n" );
			buf.Append( "}\r\n" );

			return buf;
		}

		#endregion

		#endregion


		#region Private Methods
		
		private Type GetPrimaryKeyType(string columnName)
		{
			string tableName = this.mTableName;
			string filter = string.Format( "TableName='{0}' AND ColumnName='{1}'", tableName.Replace("'", "''"), columnName.Replace("'", "''") );
			
			DataRow[] drows = this.mSchema.Tables["ColumnsSchema"].Select(filter);
			// The column must exist in ColumnsSchema, because drows[0] assumes at least one
			// matching row.
			int type = (int) drows[0]["Type"];

			DbSchema dbSchema = CommonKit.GetDbSchema(this.DatabaseType);
			return dbSchema.DataTypeValue2DQType(type);
		}

		private bool IsPrimaryKey( string columnName )
		{
			string tableName = this.mTableName;
			string filter = string.Format( "TableName='{0}' AND ColumnName='{1}'", tableName.Replace("'", "''"), columnName.Replace("'", "''") );
			
			DataRow[] drows = this.mSchema.Tables["PrimaryKeysSchema"].Select(filter);
			return ( drows.Length >= 1 );
		}


		#region Private Properties
		
		private bool IsTable
		{
			get
			{
				string tableName = this.TableName;
				string filter = string.Format( "TableName='{0}'", tableName.Replace("'", "''") );

				DataRow[] drows = this.mSchema.Tables["TablesSchema"].Select(filter);

				if( drows.Length != 1 ) 			return false;
				if( drows[0]["TableType"].ToString().IndexOf("VIEW") == -1 ) return true;

				return false;
			}
		}

		private bool IsColumnExist( string columnName )
		{
			string tableName = this.mTableName;
			string filter = string.Format( "TableName='{0}' AND ColumnName='{1}'", tableName.Replace("'", "''"), columnName.Replace("'", "''") );

			DataRow[] drows = this.mSchema.Tables["ColumnsSchema"].Select(filter);

			// Two rows for the same table and column throw; otherwise the result is whether
			// exactly one row matched.
			if( drows.Length > 1 )
			{
				throw new ApplicationException( "The two same columns exist in one table." );
			}

			return ( drows.Length == 1 );
		}

		#endregion

		#endregion
	}
}
