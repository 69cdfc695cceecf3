/*
 * Exercises Orders entities linked to Employees and Customers through properties: insert, select
 * with conditions on the linked entities, load, update, delete, and the join type. The insert test
 * rolls its transaction back in finally, while the update and delete tests write directly.
 * LeftJoin also builds the SQL text with SqlAnalyzer and checks it for the join keyword.
 */
using System;
using NUnit.Framework;
using DataQuicker.Framework;
using System.Data;

namespace DataQuicker.MSSQL.Demo {
    [TestFixture]
    public class OrdersTest {
        [SetUp]
        public void Initialize() {
            Configuration.Initialize();
        }

        [Test]    
        public void InsertOrder() {
            Employees e = Employees.CreateInstrance(2);
            Customers c = Customers.CreateInstrance("ALFKI");
            Orders o = Orders.CreateInstrance();
            // The linked entities are loaded by key and attached before the insert.
            o.Employees=e;
            o.Customers=c;
            o.OrderDate+=DateTime.Now;
            // RequiredDate is set three days before the current time.
            o.RequiredDate+=DateTime.Now.AddDays(-3);
            o.Freight+=24.88M;
            SqlProvider p=new SqlProvider();
            try {
                p.BeginTrans();
                p.Insert(o);
                // OrderID can't be empty.
                Assert.IsFalse(o.OrderID.IsNull);
                int key=o.OrderID.Value;
                // The generated key must be greater than 10000.
                Assert.IsTrue(key>10000);
            }
            finally {
                // The rollback in finally means the inserted order is never kept.
                p.Rollback();
            }
        }

        [Test]    
        public void SelectOrders() {
            Orders o=Orders.CreateInstrance();
            o.Customers.CustomerID.SetCondition("ALFKI");
            // The condition is placed on a field of the linked Employees entity, with the date
            // given as a string.
            o.Employees.HireDate.SetCondition(SqlOperator.GreatEqual, "1993-1-1");
            DataTable table=new SqlProvider().Select(o);
            Assert.AreEqual(3, table.Rows.Count);

            // Reset clears the earlier conditions before the OrderID filter is set.
            o.Reset();
            o.OrderID.SetCondition(SqlOperator.GreaterThan, 11075);
            table=new SqlProvider().Select(o);
            Assert.AreEqual(2, table.Rows.Count);
        }

        [Test]    
        public void LoadOrder() {
            Orders o=Orders.CreateInstrance(10248);
            SqlProvider p=new SqlProvider();
            // Retrieve runs on an instance already created by key, and the assert checks that the
            // linked employee's HireDate is filled.
            p.Retrieve(o);
            Assert.IsFalse(o.Employees.HireDate.IsNull);
        }

        [Test]    
        public void UpdateOrder() {
            Employees e=Employees.CreateInstrance(5);
            Customers c=Customers.CreateInstrance("HANAR");
            Orders o=Orders.CreateInstrance(10248);
            o.Employees=e;
            o.Customers=c;
            SqlProvider p=new SqlProvider();
            // Points order 10248 at a different employee and customer and writes it back without a
            // transaction or an assertion.
            p.Update(o);
        }

        [Test]    
        public void DeleteOrder() {
            Employees e=Employees.CreateInstrance(2);
            Customers c=Customers.CreateInstrance("ALFKI");
            Orders o=Orders.CreateInstrance();
            o.Employees=e;
            o.Customers=c;
            o.OrderDate+=DateTime.Now;
            o.RequiredDate+=DateTime.Now.AddDays(-3);
            o.Freight+=24.88M;
            SqlProvider p=new SqlProvider();
            // The insert and delete run without a transaction, and the only check is that the
            // generated key is positive.
            p.Insert(o);
            Assert.IsTrue((int)o.OrderID>0);
            p.Delete(o);
        }

        [Test]
        public void LeftJoin() {
            try {
                Orders o=Orders.CreateInstrance();
                // Setting Joint to Left on the Employees association must make the generated SQL
                // contain LEFT JOIN.
                o.Employees.Association.Joint=JointType.Left;
                SqlProvider p=new SqlProvider();
                p.Select(o);
                SqlAnalyzer analyzer=new SqlAnalyzer();
                string sql=analyzer.Select(o, null, false, -1);
                Assert.IsTrue(sql.IndexOf("LEFT JOIN")!=-1);
            }
            catch(Exception e) {
                // Any exception from the select or from building the SQL becomes a test failure
                // carrying its message.
                Assert.Fail(e.Message);
            }
        }
    }
}
