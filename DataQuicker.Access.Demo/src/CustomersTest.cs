/*
 * Runs select, insert, update and delete tests on Customers through JetProvider. The insert and
 * update tests open a transaction and roll it back in finally, so their changes are undone whether
 * or not the assertion passes. The delete test inserts its own row with no transaction and then
 * deletes it.
 */
namespace DataQuicker.Access.Demo
{
    using System;
    using NUnit.Framework;
    using DataQuicker.Framework;

    [TestFixture]
    public class CustomersTest
    {
        [SetUp]
        public void Initialize()
        {
            Configuration.Initialize();
        }

        [Test]
        public void SelectAllCustomers()
        {
            Customers customers = Customers.CreateInstrance();
            JetProvider provider = new JetProvider();
            System.Data.DataTable table = provider.Select(customers);
            // The expected 91 depends on the table's contents, so rows left behind by other tests
            // would change the result.
            Assert.AreEqual(91, table.Rows.Count, "The total records of table Customers should be 91.");
        }
        
        [Test]
        public void InsertCustomer()
        {   
            Customers customer = Customers.CreateInstrance();
            // Each field is given its value with += before Insert.
            customer.CustomerID += "Lucy";
            customer.CompanyName += "Newegg";
            customer.ContactTitle += "Lucy";
            customer.PostalCode += "210011";
            customer.Phone += "13333333333";
            JetProvider provider = new JetProvider();
            try
            {
                // BeginTrans is inside the try, so the Rollback in finally runs even when the
                // insert or the assertion throws.
                provider.BeginTrans();
                provider.Insert(customer);
                Assert.IsNotNull(customer.CustomerID.Value);
            }
            finally
            {
                provider.Rollback();
            }
        }
        
        [Test]
        public void UpdateCustomer()
        {
            // Passing a key loads that row. The test has no assertion and passes whenever Update
            // and Rollback throw nothing.
            Customers customer = Customers.CreateInstrance("ALFKI");
            customer.CompanyName += "Microsoft Company";
            JetProvider provider = new JetProvider();
            try
            {
                provider.BeginTrans();
                provider.Update(customer);
            }
            finally
            {
                provider.Rollback();
            }
        }
        
        [Test]
        public void DeleteCustomer()
        {
            Customers customer = Customers.CreateInstrance();
            customer.CustomerID += "Lucy";
            customer.CompanyName += "Newegg";
            JetProvider provider = new JetProvider();
            // This insert has no transaction, so the row stays if Delete is not reached.
            provider.Insert(customer);
            // Exist is read after Insert. If it is false, Assert.Fail ends the test with the row
            // not deleted.
            if (customer.Exist)
            {
                provider.Delete(customer);
            }
            else
            {
                Assert.Fail("The customer: Lucy doesn't exist.");
            }
        }
    }
}
