/*
 * Checks the tool's naming helper and schema selection, and the mapping of OleDb type codes to
 * field classes, without opening a connection.
 */
using System;
using System.Data.OleDb;
using NUnit.Framework;
using DataQuicker.Framework;
using DataQuicker.Tool;

namespace DataQuicker.Tests
{
	/// <summary>
	/// The tool's logic that runs without OleDb or a screen, and the type mapping of the schemas it uses.
	/// </summary>
	[TestFixture]
	public class ToolTest
	{
		[Test]
		public void NamesAndSchemaClasses()
		{
			// Words are capitalized and the space dropped.
			Assert.AreEqual("OrderItem", CommonKit.GetVariableName("order item"));
			Assert.IsInstanceOf<SqlDbSchema>(CommonKit.GetDbSchema(DataQuicker.Tool.DbType.MSSQL));
			Assert.IsInstanceOf<JetDbSchema>(CommonKit.GetDbSchema(DataQuicker.Tool.DbType.Access));
		}

		[Test]
		public void DataTypesMapToFieldClasses()
		{
			DbSchema sql = new SqlDbSchema();
			// Type codes are passed as ints; a code with no mapping, such as Binary below, throws
			// DQException.
			Assert.AreEqual(typeof(FString), sql.DataTypeValue2DQType((int)OleDbType.WChar));
			Assert.AreEqual(typeof(FInt), sql.DataTypeValue2DQType((int)OleDbType.Integer));
			Assert.AreEqual(typeof(FDateTime), sql.DataTypeValue2DQType((int)OleDbType.DBTimeStamp));
			Assert.AreEqual(typeof(FDecimal), sql.DataTypeValue2DQType((int)OleDbType.Currency));
			Assert.AreEqual(typeof(FDateTime), new JetDbSchema().DataTypeValue2DQType((int)OleDbType.Date));
			Assert.Throws<DQException>(delegate { sql.DataTypeValue2DQType((int)OleDbType.Binary); });
		}
	}
}
