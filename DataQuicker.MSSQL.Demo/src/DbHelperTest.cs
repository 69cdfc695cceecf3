/*
 * Tests that DbHelper runs raw command text against a SqlProvider in each of its non-query, table
 * and scalar modes, with Configuration.Initialize called in SetUp first.
 */
using System.Data;
using NUnit.Framework;
using DataQuicker.Framework;

namespace DataQuicker.MSSQL.Demo
{
	[TestFixture]
	public class DbHelperTest
	{
		[SetUp]
		public void Initialize()
		{
			Configuration.Initialize();
		}

		[Test]
		public void TestExecuteNonQuery()
		{
			SqlProvider db = new SqlProvider();
			string commandText = @"UPDATE Orders SET EmployeeID=5 WHERE OrderID=10258";

			int result = DbHelper.ExecuteNonQuery(db, CommandType.Text, commandText);

			Assert.IsTrue(result != 0);
		}

		[Test]
		public void TestExecuteDataTable()
		{
			SqlProvider db = new SqlProvider();
			string commandText = @"SELECT * FROM Orders WHERE OrderID=10258";

			DataTable result = DbHelper.ExecuteDataTable(db, CommandType.Text, commandText);

			Assert.IsTrue(result.Rows.Count != 0);
		}

		[Test]
		public void TestExecuteScalar()
		{
			SqlProvider db = new SqlProvider();
			// OrderID is listed first because the scalar result is the first column of the first
			// row, which the test casts to int and compares with 10258.
			string commandText = @"SELECT OrderID, * FROM Orders WHERE OrderID=10258";

			object result = DbHelper.ExecuteScalar(db, CommandType.Text, commandText);

			Assert.IsTrue((int)result == 10258);
		}
	}
}
