/*
 * Tests how the framework handles awkward input through the Jet provider. The cases are string
 * values containing single quotes, an order whose related employee and customer keys are expected
 * to be rejected, use of a disposed entity, and null columns read back after an insert.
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
	public class SafetyTest
	{
		[SetUp]
		public void Initialize()
		{
			DataQuicker.Framework.Configuration.Initialize();
		}

		[Test]
		public void InvalidStringTest()
		{
			Employees employees = Employees.CreateInstrance();
			// Single quotes delimit SQL string literals, so these values check that conditions and
			// stored values containing an apostrophe survive select, insert, retrieve, update and
			// delete unchanged.
			employees.City.SetCondition(@"ChengDu'EMei");
			employees.Address.SetCondition(@"Maple's Grove Street NO.58");

			DataQuicker.Framework.JetProvider jetProvider = new DataQuicker.Framework.JetProvider();
			jetProvider.Select(employees);

			employees.Dispose();

			employees = Employees.CreateInstrance();
			employees.FirstName += "Jorn' Vale";
			employees.LastName += "Tamsin' V";

			jetProvider.Insert(employees);
			jetProvider.Retrieve(employees, false);

			Assert.AreEqual("Jorn' Vale", employees.FirstName.Value);
			Assert.AreEqual("Tamsin' V", employees.LastName.Value);

			employees.FirstName += "Vale'Tamsin";
			jetProvider.Update(employees);
			Assert.AreEqual("Vale'Tamsin", employees.FirstName.Value);

			jetProvider.Delete(employees);
		}

		[Test]
		public void InsertErrorCustomer()
		{
			Employees e = Employees.CreateInstrance(1122);
			Customers c = Customers.CreateInstrance("Jorn");
			Orders o = Orders.CreateInstrance();

			o.Employees = e;
			o.Customers = c;
			o.OrderDate += DateTime.Now;
			o.RequiredDate += DateTime.Now.AddDays(-3);
			o.Freight += 24.88M;

			DataQuicker.Framework.JetProvider jetProvider = new DataQuicker.Framework.JetProvider();

			try
			{
				// The test passes only if Insert throws DQException; a successful insert reaches
				// Assert.Fail.
				jetProvider.Insert(o);
				Assert.Fail("It should throw DQException because of valid check.");
			}
			catch (DataQuicker.Framework.DQException)
			{}
		}

		[Test]
		public void DisposedObjectTest()
		{
			Employees employees = Employees.CreateInstrance();
			employees.EmployeeID.SetCondition(SqlOperator.Equality, 10);
			// The entity is disposed before use, so Select must throw DQException instead of
			// returning a table.
			employees.Dispose();

			DataQuicker.Framework.JetProvider jetProvider = new DataQuicker.Framework.JetProvider();

			try
			{
				DataTable dt = jetProvider.Select(employees);
				Assert.Fail("The object has been disposed, it cannot be re-used.");
			}
			catch (DataQuicker.Framework.DQException)
			{}
		}

		[Test]
		public void NullValueTest()
		{
			Employees employees = Employees.CreateInstrance();
			employees.FirstName += "Vale";
			employees.LastName += "Tamsin";

			DataQuicker.Framework.JetProvider jetProvider = new DataQuicker.Framework.JetProvider();

			// Only the name fields are set, so once the insert is read back HomePhone must report
			// null through both Value and IsNull; the rollback discards the row.
			jetProvider.BeginTrans();
			try
			{
				jetProvider.Insert(employees);
				jetProvider.Retrieve(employees, false);

				Assert.IsNull(employees.HomePhone.Value);
				Assert.IsTrue(employees.HomePhone.IsNull);
			}
			finally
			{
				jetProvider.Rollback();
			}
		}
	}
}
