using System;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Data;
using DataQuicker.Framework;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace DataQuicker.Tool
{
	/// <summary>
	/// Summary description for CommonKit.
	/// </summary>
	public sealed class CommonKit
	{
		/// <summary>
		/// The OLE DB connection string of an Access file: {0} the file, {1} its password.
		/// </summary>
		public const string JetConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Jet OLEDB:Database Password={1}";

		private CommonKit()
		{
		}

		/// <summary>
		/// Splits on single spaces, upper-cases the first letter of each word and joins the words,
		/// so "order item" becomes "OrderItem". Repeated spaces produce empty words that add
		/// nothing. Other separators are kept, so "order_id" becomes "Order_id".
		/// </summary>
		public static string GetVariableName( string text )
		{
			string[] words = text.Split( ' ' );
			StringBuilder output = new StringBuilder();
			
			foreach( string word in words )
			{
				string capitalized = string.Empty;

				if( word.Length > 1 )
				{
					capitalized = word[0].ToString().ToUpper() + word.Substring(1);
				}
				else if ( word.Length == 1 )
				{
					capitalized = word.ToUpper();
				}

				output.Append( capitalized );
			}

			return output.ToString();
		}

		/// <summary>
		/// Gets the value attribute.
		/// </summary>
		/// <param name="arg">The enmueration value.</param>
		/// <returns>The value of attribute.</returns>
		public static string GetValueAttribute( DbType arg )
		{
			Type type = arg.GetType();

			MemberInfo[] members = type.GetMember( arg.ToString() );
			// Returns "" when the enum member is missing or has no attributes.
			if( members == null  || members.Length == 0 )  return "";

			MemberInfo member = members[0];
			object[] attributes = member.GetCustomAttributes(false);
			if( attributes == null || attributes.Length == 0 )	  return "";
				
			string value = "";
			
			foreach( object attribute in attributes )
			{
				// Exact type comparison, so subclasses of ValueAttribute are ignored and the first
				// exact match wins.
				if( attribute.GetType() == typeof(ValueAttribute) )
				{
					value = ( attribute as ValueAttribute ).Value;
					break;
				}
			}

			return value;
		}

		/// <summary>
		/// Gets the schema of current database.
		/// </summary>
		/// <param name="dbType">The database type.</param>
		/// <returns>The data represents the types of database.</returns>
		public static DbSchema GetDbSchema( DbType dbType )
		{
			string typeName = GetValueAttribute( dbType );
			Assembly assembly = Assembly.GetAssembly( typeof(DbSchema) );
			// The type name is looked up only in the assembly that defines DbSchema. An unknown
			// name makes GetType return null, and the InvokeMember call then fails.
			Type type = assembly.GetType( typeName );
			// A fresh instance is built on every call, so each caller gets its own uninitialised
			// schema.
			return type.InvokeMember("", BindingFlags.CreateInstance, null, null, null ) as DbSchema;
		}
	}
}
