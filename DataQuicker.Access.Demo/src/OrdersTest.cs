/*
 * NUnit tests that drive the Orders entity through the Jet provider. They attach employee and
 * customer instances to orders, then insert, select on related-table conditions, load, update and
 * delete, and check that a left join appears in generated SQL. The row counts asserted depend on
 * data already in the database.
 */
using System;
using NUnit.Framework;
using System.Data;
using DataQuicker.Framework;
using DataQuicker.Access.Demo;
using DataQuicker.Access.Demo.Queries;

namespace DataQuicker.Access.Demo
{
	[TestFixture]
	public class OrdersTest
	{
		[SetUp]
		public void Initialize()
		{
			DataQuicker.Framework.Configuration.Initialize();
		}

		[Test]
		public void InsertOrder()
		{
			Employees e = Employees.CreateInstrance(2);
			Customers c = Customers.CreateInstrance("ALFKI");
			Orders o = Orders.CreateInstrance();

			o.Employees = e;
			o.Customers = c;
			o.OrderDate += DateTime.Now;
			o.RequiredDate += DateTime.Now.AddDays(-3);
			o.Freight += 24.88M;

			DataQuicker.Framework.JetProvider jetProvider = new DataQuicker.Framework.JetProvider();
			try
			{
				// The insert runs inside a transaction and the finally block rolls it back, so the
				// row is discarded even when an assertion fails.
				jetProvider.BeginTrans();

				jetProvider.Insert(o);
				Assert.IsFalse(o.OrderID.IsNull);
				int count = o.OrderID.Value;

				Assert.IsTrue(count > 100);
			}
			finally
			{
				jetProvider.Rollback();
			}
		}


		[Test]
		public void SelectOrders()
		{
			Orders order = Orders.CreateInstrance();
			order.Customers.CustomerID.SetCondition("ALFKI");
			order.Employees.HireDate.SetCondition(SqlOperator.GreaterThan, "1993-1-1");

			DataTable dt = new DataQuicker.Framework.JetProvider().Select(order);

			Assert.AreEqual(3, dt.Rows.Count);

			// The second query expects exactly one row for order 828, so it relies on Reset to
			// drop the customer and hire-date conditions set above.
			order.Reset();
			order.OrderID.SetCondition(SqlOperator.Equality, 828);

			dt = new DataQuicker.Framework.JetProvider().Select(order);
			Assert.AreEqual(1, dt.Rows.Count);
		}

		[Test]
		public void LoadOrder()
		{
			Orders order = Orders.CreateInstrance(820);

			JetProvider jetProvider = new JetProvider();
			// Retrieve loads order 820, and the assertion checks that the related employee's hire
			// date was filled in as well.
			jetProvider.Retrieve(order);
			Assert.IsFalse(order.Employees.HireDate.IsNull);
		}

		[Test]
		public void UpdateOrder()
		{
			Employees e = Employees.CreateInstrance(5);
			Customers c = Customers.CreateInstrance("HANAR");

			Orders order = Orders.CreateInstrance(830);
			order.Employees = e;
			order.Customers = c;

			JetProvider jetProvider = new JetProvider();
			jetProvider.Update(order);
		}

		[Test]
		public void DeleteOrder()
		{
			Employees e = Employees.CreateInstrance(2);
			Customers c = Customers.CreateInstrance("ALFKI");
			Orders order = Orders.CreateInstrance();

			order.Employees = e;
			order.Customers = c;
			order.OrderDate += DateTime.Now;
			order.RequiredDate += DateTime.Now.AddDays(-3);
			order.Freight += 24.88M;

			JetProvider jetProvider = new JetProvider();

			// No transaction is used here, so the Delete call that follows is what removes the new
			// row again.
			jetProvider.Insert(order);
			Assert.IsTrue((int)order.OrderID > 0);

			jetProvider.Delete(order);
		}

		[Test]
		public void LeftJoin()
		{
			try
			{
				Orders orders = Orders.CreateInstrance();
				// With the employee association set to a left join, the SQL built by SqlAnalyzer
				// must contain LEFT JOIN; any exception becomes a failed assertion carrying its
				// message.
				orders.Employees.Association.Joint = JointType.Left;

				JetProvider jetProvider = new JetProvider();
				jetProvider.Select(orders);

				SqlAnalyzer analyzer = new SqlAnalyzer();
				string sql = analyzer.Select(orders, null, false, -1);

				Assert.IsTrue(sql.IndexOf("LEFT JOIN") != -1);
			}
			catch (Exception ex)
			{
				Assert.Fail(ex.Message);
			}
		}
	}
}
