using System;
using NUnit.Framework;
using DataQuicker.Framework;


namespace DataQuicker.Access.Demo
{
	
	
	/// <summary>
	/// This is a test class for OrdersQry and is intended
	/// to contain all OrdersQry Unit Tests
	///</summary>
	[TestFixture]
	public class OrdersQryTest
	{
        [SetUp]
        public void Initialize()
        {
            Configuration.Initialize();
        }


		/// <summary>
		/// A test for LoadObject
		///</summary>
		[Test]
		public void LoadObject()
		{
            // Order 396 must exist in the sample data, with customer ALFKI and employee 6.
            OrdersQry ordersqry = OrdersQry.CreateInstance(396);
			Assert.IsTrue(ordersqry.Exist);
            Assert.AreEqual("ALFKI", ordersqry.Customer.CustomerID.Value);
            Assert.AreEqual(6, ordersqry.Employee.EmployeeID.Value);
		}

		/// <summary>
		/// A test for Select
		///</summary>
		[Test]
		public void Select()
		{
            OrdersQry ordersqry = OrdersQry.CreateInstance();
            // All three conditions apply together. The expected 2 rows are ALFKI orders handled by
            // Margaret Peacock in the sample data.
            ordersqry.Customer.CustomerID.SetCondition("ALFKI");
            ordersqry.Employee.LastName.SetCondition("Peacock");
            ordersqry.Employee.FirstName.SetCondition("Margaret");
            System.Data.DataTable dt = new JetProvider().Select(ordersqry);
            Assert.AreEqual(2, dt.Rows.Count);
		}
	}
}
