/*
 * Exercises inserting, deleting, updating, loading and conditionally selecting Employees entities
 * through SqlProvider against a live database. The SetUp method calls Configuration.Initialize
 * before every test. Each test then builds an entity with CreateInstrance, either empty or loaded
 * by a key. It fills fields with += or filters them with SetCondition, passes the entity to a
 * provider call, and reads results back through Value. InsertEmployees rolls its transaction back,
 * while the delete and update tests write to the table directly.
 */
using System;
using System.Data;
using NUnit.Framework;
using DataQuicker.Framework;

namespace DataQuicker.MSSQL.Demo {
    [TestFixture]
    public class EmployeesTest {

        /// <summary>
        /// Runs before every test, so each test starts from an initialized Configuration.
        /// </summary>
        [SetUp]
        public void Initialize()
        {
            Configuration.Initialize();
        }

        [Test]	
        public void InsertEmployees() {
            Employees o = Employees.CreateInstrance();
            // Every field in this file is assigned with +=, and values are read back through the
            // field's Value property.
            o.LastName+="Tarn";
		    o.FirstName+="Vale";
		    o.Title+="Software Engineer";
            o.TitleOfCourtesy+="Mr.";
            o.BirthDate+=new DateTime(1982, 2, 7);
            o.HireDate+=new DateTime(2005, 6, 28);
            o.Address+="Maple Street No.847";
            o.City+="ShangHai";
            o.Region+="HuaDong";
            o.PostalCode+="210000";
            o.Country+="China";
            SqlProvider p=new SqlProvider();
            // The insert runs inside a transaction that the finally block always rolls back,
            // whatever the asserts do, so the table is left as it was.
            p.BeginTrans();
            try {
                p.Insert(o);
                // After Insert, Exist reports true and EmployeeID holds the generated key, which
                // is cast to int and must be positive.
                Assert.AreEqual(true, o.Exist);
                Assert.IsTrue((int)o.EmployeeID>0);
            }
            finally {
                p.Rollback();
            }
        }

        [Test]	    
        public void DeleteEmploy() {
            // InsertTemp commits a row outside any transaction, so the delete has an id to work
            // on.
            int id=InsertTemp();
            Employees o=Employees.CreateInstrance(id);
            // The delete and its check run only when the entity loaded by that id exists;
            // otherwise the test ends without asserting.
            if(o.Exist) {
                SqlProvider p=new SqlProvider();
                p.Delete(o);
                // A new instance is loaded by the same id, and Exist must be false once the row is
                // gone.
                o=Employees.CreateInstrance(id);
                Assert.AreEqual(false, o.Exist);
            }
        }
        /// <summary>
        /// Inserts one employee without a transaction and returns its new EmployeeID, cast to int,
        /// for DeleteEmploy.
        /// </summary>
        private int InsertTemp() {
            Employees o = Employees.CreateInstrance();
            o.LastName+="Tarn";
		    o.FirstName+="Vale";
		    o.Title+="Software Engineer";
            o.TitleOfCourtesy+="Mr.";
            o.BirthDate+=new DateTime(1982, 2, 7);
            o.HireDate+=new DateTime(2005, 6, 28);
            o.Address+="Maple Street No.847";
            o.City+="ShangHai";
            o.Region+="HuaDong";
            o.PostalCode+="210000";
            o.Country+="China";
            SqlProvider p=new SqlProvider();
            p.Insert(o);
            return (int)o.EmployeeID;
        }

        [Test]
        public void UpdateEmployees() {
            // Loads the row with key 2, changes only LastName and writes it back; no assertion
            // follows.
            Employees o = Employees.CreateInstrance(2);
		    o.LastName+="Orlo";
		    SqlProvider p=new SqlProvider();
            p.Update(o);
        }

        [Test]
        public void LoadEmployee() {
            // Compares each loaded column of the row with key 1 with fixed expected values, so the
            // test depends on the existing contents of that row.
            Employees o = Employees.CreateInstrance(1);
            Assert.AreEqual("Davolio", o.LastName.Value);
            Assert.AreEqual("Nancy", o.FirstName.Value);
            Assert.AreEqual("Sales Representative", o.Title.Value);
            Assert.AreEqual("Ms.", o.TitleOfCourtesy.Value);
            Assert.AreEqual(new DateTime(1948, 12, 8), o.BirthDate.Value);
            Assert.AreEqual(new DateTime(1992, 5, 1), o.HireDate.Value);
            Assert.AreEqual("507 - 20th Ave. E.\r\nApt. 2A", o.Address.Value);
            Assert.AreEqual("Seattle", o.City.Value);
            Assert.AreEqual("WA", o.Region.Value);
            Assert.AreEqual("98122", o.PostalCode.Value);
            Assert.AreEqual("USA", o.Country.Value);
            Assert.AreEqual("(206) 555-9857", o.HomePhone.Value);
            Assert.AreEqual("5467", o.Extension.Value);

            Assert.AreEqual("Education includes a BA in psychology from Colorado State University in 1970.  She also completed \"The Art of the Cold Call.\"  Nancy is a member of Toastmasters International.", o.Notes.Value);
            Assert.AreEqual(2, o.ReportsTo.Value);
            Assert.AreEqual("http://accweb/emmployees/davolio.bmp", o.PhotoPath.Value);
        }

        [Test]
        public void SelectEmployee() {
            Employees o = Employees.CreateInstrance();
            // Filters TitleOfCourtesy with a LIKE pattern, and passing o.EmployeeID to Select
            // limits the result to that one column, which the first assert checks.
            o.TitleOfCourtesy.SetCondition(SqlOperator.Like, "%Dr%");

            SqlProvider provider=new SqlProvider();
            DataTable table=provider.Select(o, o.EmployeeID);
            Assert.AreEqual(1, table.Columns.Count, "The valid column only should be EmployeeID.");
            Assert.AreEqual(1, table.Rows.Count, "The valid records number should be only 1.");
            Assert.AreEqual(2, table.Rows[0][0], "The row id of the valid record should be 2.");

            // Reset clears the earlier condition, so the second query is not also filtered by the
            // LIKE pattern.
            o.Reset();
            o.BirthDate.SetCondition(SqlOperator.GreaterThan, new DateTime(1960, 1, 1));
            // This condition is joined with SqlConnector.And, so rows must match both the
            // BirthDate and the ReportsTo filters.
            o.ReportsTo.SetCondition(SqlConnector.And, SqlOperator.Equality, 5);
            table = provider.Select(o, o.EmployeeID);
            Assert.AreEqual(3, table.Rows.Count, "The valid records number should be only 1.");
        }
    }
}
