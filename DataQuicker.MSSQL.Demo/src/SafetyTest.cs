/*
 * Checks that SqlProvider keeps values containing single quotes intact in conditions, inserts,
 * retrieves and updates. It expects DQException when an order linked to keys 1122 and "Orlo" is
 * inserted, and when a disposed entity is selected. It also checks that an unset column reads back
 * as null. ValidatorTest expects DQException at the moment a field is assigned a value that breaks
 * its validation or maximum length.
 */
using System;
using System.Data;
using NUnit.Framework;

using DataQuicker.Framework;

namespace DataQuicker.MSSQL.Demo {
    [TestFixture]
    public class SafetyTest {
        [SetUp]
        public void Initialize() {
            Configuration.Initialize();
        }

        [Test]
        public void InvalidStringTest() {
            Employees o=Employees.CreateInstrance();
            // Both condition values contain a single quote; the select has no assertion and passes
            // as long as it does not throw.
            o.City.SetCondition("ChengDu'EMei");
            o.Address.SetCondition("Baker's Yard Street NO.58");
            SqlProvider provider=new SqlProvider();
            provider.Select(o);
            o.Dispose();
            o=Employees.CreateInstrance();
            o.FirstName+="Orlo' Vale";
            o.LastName+="Tarn' V";
            provider.Insert(o);
            // Retrieve with false re-reads the inserted row, and the quoted names must come back
            // unchanged.
            provider.Retrieve(o, false);
            Assert.AreEqual("Orlo' Vale", o.FirstName.Value);
            Assert.AreEqual("Tarn' V", o.LastName.Value);
            o.FirstName+="Vale'Tarn";
            // After the update the quote is still in FirstName, and the row is deleted at the end
            // without a transaction.
            provider.Update(o);
            Assert.AreEqual("Vale'Tarn", o.FirstName.Value);
            provider.Delete(o);
        }

        [Test]
        public void InsertErrorCustomer() {
            Employees e = Employees.CreateInstrance(1122);
            Customers c = Customers.CreateInstrance("Orlo");
            Orders o = Orders.CreateInstrance();
            o.Employees=e;
            o.Customers=c;
            o.OrderDate+=DateTime.Now;
            o.RequiredDate+=DateTime.Now.AddDays(-3);
            o.Freight+=24.88M;
            SqlProvider p=new SqlProvider();
            try {
                p.Insert(o);
                // Reached only if Insert does not throw; the catch below takes the expected
                // DQException and ends the test as a pass.
                Assert.Fail("It should throw DQException because of valid check.");
            }
            catch (DQException) {
                // should be catched here.
            }
        }

        [Test]
        public void DisposedObjectTest() {
            Employees o=Employees.CreateInstrance();
            o.EmployeeID.SetCondition(SqlOperator.GreaterThan, 10);
            // The entity is disposed after its condition is set, and Select on it must throw
            // DQException.
            o.Dispose();
            SqlProvider p=new SqlProvider();
            try {
                DataTable table=p.Select(o);
                Assert.Fail("The object has been disposed, it cannot be re-used.");
            }
            catch (DQException) {
            }
        }

        [Test]
        public void NullValueTest() {
            Employees o=Employees.CreateInstrance();
            o.FirstName+="Vale";
            o.LastName+="Tarn";
            SqlProvider p=new SqlProvider();
            p.BeginTrans();
            try {
                p.Insert(o);
                // Only the two names were set, so HomePhone must read back as null through both
                // Value and IsNull; the finally block rolls the insert back.
                p.Retrieve(o, false);
                Assert.IsNull(o.HomePhone.Value);
                Assert.IsTrue(o.HomePhone.IsNull);
            }
            finally {
                p.Rollback();
            }
        }
        }
    [TestFixture]
    public class ValidatorTest {
        [SetUp]
        public void Initialize() {
            Configuration.Initialize();
        }

        public void TestValidate() {
            Suppliers o=Suppliers.CreateInstance();
            try {
                // The += assignment itself must throw, so the check happens when the value is set,
                // before any insert.
                o.Email+="asdasdasd";
                Assert.Fail("Here should be thrown exception. Because we have set ValidateAttribute on Email property.");
            }
            catch(DQException) {
            }
            try {
                // 101 is one above the 0-100 range named in the failure message.
                o.Range+=101;
                Assert.Fail("Here should be thrown exception. Because we have set ValidateAttribute on Range property. The valid value is 0-100.");
            }
            catch(DQException) {
            }
        }

        public void TestMaxLength() {
            string str="";
            int i=100;
            // The post-decrement runs the loop 100 times, so str holds 100 copies of a
            // 12-character text, 1200 characters in all.
            while(i-->0) {
                str+="DataQuicker\n";
            }
            Suppliers o=Suppliers.CreateInstance();
            try {
                o.Email+=str;
                Assert.Fail("Here should be thrown exception. Based on the database design, the max length of column Email is 63.");
            }
            catch(DQException) {
            }
            // The Address check starts from a new instance.
            o=Suppliers.CreateInstance();
            try {
                o.Address+=str;
                Assert.Fail("Here should be thrown exception. Based on the database design, the max length of column Email is 60.");
            }
            catch (DQException) {
            }
        }

    }
}
