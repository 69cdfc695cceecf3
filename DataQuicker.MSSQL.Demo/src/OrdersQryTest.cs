/*
 * Checks that OrdersQry loads an order by key with its Customer and Employee parts filled, and
 * that conditions set on those parts filter a Select over existing data.
 */
using System;
using NUnit.Framework;
using DataQuicker.Framework;

namespace DataQuicker.MSSQL.Demo {
    [TestFixture]
    public class OrdersQryTest {
        [SetUp]
        public void Initialize() {
            Configuration.Initialize();
        }

        [Test]
        public void LoadObject() {
            OrdersQry o=OrdersQry.CreateInstance(10643);
            Assert.IsTrue(o.Exist);
            Assert.AreEqual("ALFKI", o.Customer.CustomerID.Value);
            Assert.AreEqual(6, o.Employee.EmployeeID.Value);
        }

        [Test]
        public void Select() {
            OrdersQry o=OrdersQry.CreateInstance();
            // The three conditions are set without connectors, and the test expects two matching
            // rows.
            o.Customer.CustomerID.SetCondition("ALFKI");
            o.Employee.LastName.SetCondition("Peacock");
            o.Employee.FirstName.SetCondition("Margaret");
            System.Data.DataTable table=new SqlProvider().Select(o);
            Assert.AreEqual(2, table.Rows.Count);
        }
    }
}
