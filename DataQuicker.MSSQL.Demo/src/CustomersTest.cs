using System;
using NUnit.Framework;
using DataQuicker.Framework;

namespace DataQuicker.MSSQL.Demo
{
	/// <summary>
	/// Table demo:
	/// --Datebase:
	/// USE master
	/// CREATE DATABASE DataQuicker
	/// 
	/// --Table:
	/// IF NOT EXISTS(select [Name] from [sysobjects] where [xtype] = 'U' and [Name] = 'Customers')
	/// BEGIN
	/// --Create Table
	/// CREATE TABLE [DataQuicker].[dbo].[Customers] ( 
	/// [CustomerID] [nchar] (5) NOT NULL ,
	/// <p>[CompanyName] [nvarchar] (40) NOT NULL ,</p>
	/// <p style="text-indent: 2em">[ContactName] [nvarchar] (30) NULL ,</p>
	/// [ContactTitle] [nvarchar] (30) NULL ,
	/// [Address] [nvarchar] (60) NULL ,
	/// [City] [nvarchar] (15) NULL ,
	/// [Region] [nvarchar] (15) NULL ,
	/// [PostalCode] [nvarchar] (10) NULL ,
	/// [Country] [nvarchar] (15) NULL ,
	/// [Phone] [nvarchar] (24) NULL ,
	/// [Fax] [nvarchar] (24) NULL
	/// CONSTRAINT [PK_Customers] PRIMARY KEY  CLUSTERED ( [CustomerID] ) ON [PRIMARY] 
	/// ) ON [PRIMARY]
	/// END
	/// GO
	/// 
	/// 
    /// </summary>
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
			Customers customer = Customers.CreateInstrance();

			SqlProvider db = new SqlProvider();
			System.Data.DataTable customerTable = db.Select(customer);

			Assert.AreEqual(91, customerTable.Rows.Count, "The total records of table Customers should be 91.");
		}

		[Test]
		public void InsertCustomer()
		{
			Customers customer = Customers.CreateInstrance();
			// CustomerID is the nchar(5) primary key, so the value must fit in 5 characters.
			customer.CustomerID += "Tess";
			customer.CompanyName += "Newegg";
			customer.ContactTitle += "Tess";
			customer.PostalCode += "210011";
			customer.Phone += "00000000000";

			SqlProvider db = new SqlProvider();
			try
			{
				// The insert runs inside a transaction that the finally block always rolls back,
				// so Customers keeps the 91 rows SelectAllCustomers expects.
				db.BeginTrans();

				db.Insert(customer);

				Assert.IsNotNull(customer.CustomerID.Value);
			}
			finally
			{
				//Rollback transaction.
				db.Rollback();
			}
		}

		[Test]
		public void UpdateCustomer()
		{
			// Relies on the row ALFKI existing in the sample data.
			Customers customer = Customers.CreateInstrance("ALFKI");
			customer.CompanyName += "Microsoft Company";

			SqlProvider db = new SqlProvider();
			try
			{
				db.BeginTrans();

				db.Update(customer);
			}
			finally
			{
				//Rollback transaction.
				db.Rollback();
			}
		}

		[Test]
		public void DeleteCustomer()
		{
			Customers customer = Customers.CreateInstrance();
			customer.CustomerID += "Tess";
			customer.CompanyName += "Newegg";

			SqlProvider db = new SqlProvider();
			// This insert runs outside any transaction, so the delete below is what removes the
			// row again; Exist confirms the insert took effect first.
			db.Insert(customer);

			if (customer.Exist)
				db.Delete(customer);
			else
				Assert.Fail("The customer: Tess doesn't exist.");
		}
	}
}
