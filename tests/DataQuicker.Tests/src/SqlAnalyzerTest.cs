/*
 * Checks the SQL text that SqlAnalyzer builds for select and insert on the demo mappings, and the
 * validation of field assignments under the demo configuration. It also checks that ReservedWords
 * subclasses each answer from their own list.
 */
using System;
using NUnit.Framework;
using DataQuicker.Framework;
using DataQuicker.MSSQL.Demo;

namespace DataQuicker.Tests
{
	/// <summary>
	/// The statements that SqlAnalyzer builds, and the checks on field values.
	/// </summary>
	[TestFixture]
	public class SqlAnalyzerTest
	{
		[SetUp]
		public void Initialize()
		{
			Configuration.Initialize();
		}

		[Test]
		public void SelectJoinsAssociationsAndPassesValuesAsParameters()
		{
			Orders o = Orders.CreateInstrance();
			// An IN over two values becomes two parameters, @p0 and @p1, in the expected text.
			o.ShipCity.SetCondition(SqlOperator.In, new string[]{"London", "Sao Paulo"});
			// The quote is never written into the SQL; the value travels as @p2.
			o.Customers.CustomerID.SetCondition("O'Hara");
			Query query = new Query();
			// Conditions added through the Query with Or are grouped in parentheses and joined
			// with AND after the fields' own conditions.
			query.AddCondition(SqlConnector.Or, o.Employees.TitleOfCourtesy, SqlOperator.Equality, "Mr.");
			query.AddCondition(SqlConnector.Or, o.Employees.HireDate, SqlOperator.GreatEqual, "1993-1-1");
			o.QueryCondition = query;
			// The arguments yield DISTINCT and TOP 5 and a column list with only OrderID.
			string sql = new SqlAnalyzer().Select(o, new FieldMapping[]{o.OrderID}, true, 5);
			Assert.AreEqual("SELECT DISTINCT TOP 5 [Orders].[OrderID] AS OrderID FROM ([Orders] LEFT JOIN [Customers] ON [Orders].[CustomerID]=[Customers].[CustomerID])"
				+ " LEFT JOIN [Employees] ON [Orders].[EmployeeID]=[Employees].[EmployeeID] WHERE [Orders].[ShipCity] IN (@p0, @p1)"
				+ " AND [Customers].[CustomerID]=@p2 AND ([Employees].[TitleOfCourtesy]=@p3 OR [Employees].[HireDate]>=@p4)", sql);

			o.Dispose();
			// Once the mapping is disposed, setting a condition on its field throws.
			Assert.Throws<DQException>(delegate { o.ShipCity.SetCondition("London"); });
		}

		[Test]
		public void InsertLeavesOutTheGeneratedKeyAndNullsAndWritesAssociationKeys()
		{
			Orders o = Orders.CreateInstrance();
			o.Freight += 1.5M;
			o.Customers.CustomerID.Value = "ALFKI";
			o.Employees.EmployeeID.Value = 2;
			// OrderID is left out as a generated key and unset fields as nulls. The two
			// associations contribute their key columns.
			Assert.AreEqual("INSERT INTO [Orders] ([Freight], [CustomerID], [EmployeeID]) VALUES (@p0, @p1, @p2)", new SqlAnalyzer().Insert(o));
		}

		[Test]
		public void AssignmentIsValidated()
		{
			Suppliers supplier = Suppliers.CreateInstance();
			Assert.Throws<DQException>(delegate { supplier.Email += "not an address"; });
			// Range 101 is rejected while the 100 below is accepted, so 100 is the top of the
			// allowed range.
			Assert.Throws<DQException>(delegate { supplier.Range += 101; });
			supplier.Email += "orlo.vale@mail.example";
			supplier.Range += 100;
			Assert.AreEqual(100, supplier.Range.Value);
			// Building and assigning fields leaves the key unset.
			Assert.IsTrue(supplier.SupplierID.IsNull);
		}

		private class SqlServerWords : ReservedWords
		{
			public override string[] ReservedWordsList { get { return new string[]{"TOP"}; } }
		}

		private class JetWords : ReservedWords
		{
			public override string[] ReservedWordsList { get { return new string[]{"COUNTER"}; } }
		}

		[Test]
		public void EachDialectKeepsItsOwnReservedWords()
		{
			Assert.IsTrue(new SqlServerWords().IsReservedWord("top"));
			ReservedWords jet = new JetWords();
			// The check ignores case: "top" and "Counter" match the listed words.
			Assert.IsTrue(jet.IsReservedWord("Counter"));
			// The Jet list does not see TOP, although the other subclass was queried first, so the
			// lists are not shared.
			Assert.IsFalse(jet.IsReservedWord("TOP"));
		}
	}
}
