/*
 * Tests inserting, deleting, updating, loading and filtered selecting of Employees rows through
 * JetProvider. InsertEmployees rolls its insert back. DeleteEmploy first commits a row through
 * InsertTemp, then deletes it and reloads it by the same ID. LoadEmployee checks every listed
 * field of employee 1 against stored values. SelectEmployee reuses one entity for two queries,
 * calling Reset between them.
 */
namespace DataQuicker.Access.Demo
{
    using System;
    using NUnit.Framework;
    using DataQuicker.Framework;

    [TestFixture]
    public class EmployeesTest
    {
        [SetUp]
        public void Initialize()
        {
            Configuration.Initialize();
        }

        /// <summary>
        /// Insert entity Employees.
        /// </summary>
        [Test]
        public void InsertEmployees()
        {
            Employees emp = Employees.CreateInstrance();
            emp.LastName += "Doe";
            emp.FirstName += "John";
            emp.Title += "Software Engineer";
            emp.TitleOfCourtesy += "Mr.";
            emp.BirthDate += new DateTime(1982, 2, 7);
            emp.HireDate += new DateTime(2005, 6, 28);
            emp.Address += "Sample Street No.1";
            emp.City += "ShangHai";
            emp.Region += "HuaDong";
            emp.PostalCode += "210000";
            emp.Country += "China";
            
            JetProvider provider = new JetProvider();
            // BeginTrans is called before the try, so Rollback in finally runs only once a
            // transaction has begun.
            provider.BeginTrans();
            try
            {
                provider.Insert(emp);
                Assert.AreEqual(true, emp.Exist);
                // EmployeeID is never set by the test, so a positive value after Insert shows the
                // key was filled in by the insert; the cast turns it to int.
                Assert.IsTrue((int)emp.EmployeeID > 0);
            }
            finally
            {
                provider.Rollback();
            }
        }

        /// <summary>
        /// Delete entity Employees.
        /// </summary>
        [Test]
        public void DeleteEmploy()
        {
            // InsertTemp inserts outside any transaction, so the new row is there to be loaded by
            // ID here.
            int id = InsertTemp();
            Employees emp = Employees.CreateInstrance(id);
            // If the row cannot be loaded, the test ends without any assertion and passes.
            if (emp.Exist)
            {
                JetProvider provider = new JetProvider();
                provider.Delete(emp);
                // A fresh instance is loaded with the same ID, so Exist reflects the database
                // after Delete.
                emp = Employees.CreateInstrance(id);
                Assert.AreEqual(false, emp.Exist);
            }
        }
        
        /// <summary>
        /// Insert a temporary employee.
        /// </summary>
        /// <returns></returns>
        private int InsertTemp()
        {
            // Same field values as InsertEmployees, but this insert is not rolled back.
            Employees emp = Employees.CreateInstrance();
            emp.LastName += "Doe";
            emp.FirstName += "John";
            emp.Title += "Software Engineer";
            emp.TitleOfCourtesy += "Mr.";
            emp.BirthDate += new DateTime(1982, 2, 7);
            emp.HireDate += new DateTime(2005, 6, 28);
            emp.Address += "Sample Street No.1";
            emp.City += "ShangHai";
            emp.Region += "HuaDong";
            emp.PostalCode += "210000";
            emp.Country += "China";
            
            JetProvider provider = new JetProvider();
            provider.Insert(emp);
            // Returns the key that Insert filled in, cast to int.
            return (int)emp.EmployeeID;
        }

        /// <summary>
        /// Update entity Employees.
        /// </summary>
        [Test]
        public void UpdateEmployees()
        {
            // Employee 2 is loaded, LastName changed and Update run with no transaction, so the
            // change stays. The test asserts nothing.
            Employees emp = Employees.CreateInstrance(2);
            emp.LastName += "Cysanix";
            JetProvider provider = new JetProvider();
            provider.Update(emp);
        }

        /// <summary>
        /// Loads an Employees.
        /// </summary>
        [Test]
        public void LoadEmployee()
        {
            Employees emp = Employees.CreateInstrance(1);
            Assert.AreEqual("Davolio", emp.LastName.Value);
            Assert.AreEqual("Nancy", emp.FirstName.Value);
            Assert.AreEqual("Sales Representative", emp.Title.Value);
            Assert.AreEqual("Ms.", emp.TitleOfCourtesy.Value);
            Assert.AreEqual(new DateTime(1948, 12, 8), emp.BirthDate.Value);
            Assert.AreEqual(new DateTime(1992, 5, 1), emp.HireDate.Value);
            // The stored address holds a CR LF line break, matched exactly here.
            Assert.AreEqual("507 - 20th Ave. E.\r\nApt. 2A", emp.Address.Value);
            Assert.AreEqual("Seattle", emp.City.Value);
            Assert.AreEqual("WA", emp.Region.Value);
            Assert.AreEqual("98122", emp.PostalCode.Value);
            Assert.AreEqual("USA", emp.Country.Value);
            Assert.AreEqual("(206) 555-9857", emp.HomePhone.Value);
            Assert.AreEqual("5467", emp.Extension.Value);
            Assert.AreEqual("Education includes a BA in psychology from Colorado State University in 1970.  She also completed \"The Art of the Cold Call.\"  Nancy is a member of Toastmasters International.", emp.Notes.Value);
            Assert.AreEqual(2, emp.ReportsTo.Value);
            Assert.AreEqual(@"http://accweb/emmployees/davolio.bmp", emp.PhotoPath.Value);
        }

        [Test]
        public void SelectEmployee()
        {
            Employees emp = Employees.CreateInstrance();
            // Like takes a pattern string, here matching any title containing "Dr".
            emp.TitleOfCourtesy.SetCondition(SqlOperator.Like, "%Dr%");
            JetProvider provider = new JetProvider();
            // Only EmployeeID is selected, which is why exactly one column is expected.
            System.Data.DataTable view = provider.Select(emp, emp.EmployeeID);
            Assert.AreEqual(1, view.Columns.Count, "The valid column only should be EmployeeID.");
            Assert.AreEqual(1, view.Rows.Count, "The valid records number should be only 1.");
            // Cell [0][0] is the EmployeeID of the single matching row.
            Assert.AreEqual(2, (int)view.Rows[0][0], "The row id of the valid record should be 2.");
            
            // Reset is called on the same entity before the second set of conditions.
            emp.Reset();
            emp.BirthDate.SetCondition(SqlOperator.GreaterThan, new DateTime(1960, 1, 1));
            // This overload takes SqlConnector.And before the operator, plus an int array holding
            // the value 5.
            emp.ReportsTo.SetCondition(SqlConnector.And, SqlOperator.Equality, new int[]{5});
            view = provider.Select(emp, emp.EmployeeID);
            Assert.AreEqual(2, view.Rows.Count, "The valid records number should be only 1.");
        }
    }
}
