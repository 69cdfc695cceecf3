/*
 * Exercises SqlProvider calls on the MSSQL demo mappings and on a Counters table created during
 * the test. SetUp opens a transaction on a fresh provider, and TearDown rolls it back. Every
 * insert, delete and created table therefore goes through that transaction and is undone. The
 * tests cover counted keys, association lookup on insert, deletion by query, and retrieval without
 * a key.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using NUnit.Framework;
using DataQuicker.Framework;
using DataQuicker.MSSQL.Demo;

namespace DataQuicker.Tests
{
	/// <summary>
	/// Provider calls that the MSSQL demo leaves out, on the SQL Server stand-in; each runs in a transaction
	/// that is rolled back.
	/// </summary>
	[TestFixture]
	public class ProviderTest
	{
		/// <summary>
		/// A new provider per test; it holds the open transaction that every call in the test
		/// shares.
		/// </summary>
		private SqlProvider mProvider;

		[SetUp]
		public void Initialize()
		{
			Configuration.Initialize();
			mProvider = new SqlProvider();
			mProvider.BeginTrans();
		}

		[TearDown]
		public void Rollback()
		{
			mProvider.Rollback();
		}

		[Test]
		public void DQIncreaseKeyIsCountedInTheTransaction()
		{
			// The table is created inside the transaction, so rolling back removes it again, as
			// the end of this test checks.
			DbHelper.ExecuteNonQuery(mProvider, CommandType.Text, "CREATE TABLE [Counters] ([CounterID] int NOT NULL PRIMARY KEY, [Name] nvarchar(20) NULL)");
			Counters first = Counters.CreateInstance();
			first.Name += "first";
			mProvider.Insert(first);
			Counters second = Counters.CreateInstance();
			mProvider.Insert(second);
			// The counter gives 1 and then 2, even though the second row has no Name set.
			Assert.AreEqual(1, first.CounterID.Value);
			Assert.AreEqual(2, second.CounterID.Value);
			Assert.AreEqual(2, DbHelper.ExecuteScalar(mProvider, CommandType.Text, "SELECT COUNT(*) FROM [Counters]"));

			// After rollback the table no longer exists, so selecting from it raises SqlException.
			mProvider.Rollback();
			Assert.Throws<SqlException>(delegate { DbHelper.ExecuteDataTable(mProvider, CommandType.Text, "SELECT * FROM [Counters]"); });
		}

		[Test]
		public void InsertLooksAnAssociationUpByItsKey()
		{
			Orders order = Orders.CreateInstrance();
			order.Employees.EmployeeID.Value = 2;
			// No customer has this key, so Insert throws and the order stays unsaved.
			order.Customers.CustomerID.Value = "NONE";
			Assert.Throws<DQException>(delegate { mProvider.Insert(order); });
			Assert.IsFalse(order.Exist);

			order.Customers.CustomerID.Value = "ALFKI";
			mProvider.Insert(order);
			Assert.IsTrue(order.Exist);
			Orders loaded = Orders.CreateInstrance();
			loaded.OrderID.Value = order.OrderID.Value;
			// The reload by OrderID must bring back the customer key written on insert.
			mProvider.Retrieve(loaded, false);
			Assert.AreEqual("ALFKI", loaded.Customers.CustomerID.Value);
		}

		[Test]
		public void DeleteByQueryRemovesTheRepliesOfAMessage()
		{
			Messages message = Messages.CreateInstance();
			message.Subject += "Released";
			mProvider.Insert(message);
			Replies reply = Replies.CreateInstance();
			reply.Message = message;
			reply.Author += "Lucy";
			mProvider.Insert(reply);
			// 36 characters matches a Guid in hyphenated text form, so the message key was
			// generated on insert.
			Assert.AreEqual(36, message.MessageID.Value.Length);

			Replies query = Replies.CreateInstance();
			// A condition on the association's key limits the query to replies of this one
			// message.
			query.Message.MessageID.SetCondition(message.MessageID.Value);
			Assert.AreEqual(1, mProvider.Select(query).Rows.Count);
			mProvider.DeleteByQuery(query);
			Assert.AreEqual(0, mProvider.Select(query).Rows.Count);
		}

		[Test]
		public void RetrieveWithoutAKeyUsesTheFieldsThatAreSet()
		{
			CategorySalesFor1997 category = CategorySalesFor1997.CreateInstance();
			category.CategoryName += "Nothing";
			// The view has no key, so the WHERE clause comes from the one field that is set, and
			// its value becomes parameter @p0.
			mProvider.Retrieve(category);
			Assert.IsFalse(category.Exist);
			Assert.AreEqual("SELECT [Category Sales for 1997].[CategoryName] AS CategoryName, [Category Sales for 1997].[CategorySales] AS CategorySales"
				+ " FROM [Category Sales for 1997] WHERE [Category Sales for 1997].[CategoryName]=@p0", mProvider.Sql);
		}
	}

	/// <summary>
	/// A table with a key counted in table DQID; the test creates the table in its transaction.
	/// </summary>
	[Serializable, Provider("DB1"), Entity("Counters")]
	public class Counters : TableMapping
	{
		/// <summary>
		/// The setters below pass values to Replace and never reassign these references, so each
		/// field object lives as long as the mapping.
		/// </summary>
		private FInt mCounterID = new FInt();
		private FString mName = new FString();

		[Field("CounterID")]
		[PrimaryKey(PKType.DQIncrease)]
		public FInt CounterID
		{
			get { return mCounterID; }
			set { mCounterID.Replace(value); }
		}

		[Field("Name")]
		public FString Name
		{
			get { return mName; }
			set { mName.Replace(value); }
		}

		public static Counters CreateInstance()
		{
			// Because of the as cast, the result is null if the builder returns some other type.
			return PersistenceBuilder.Instance.CreateInstance(typeof(Counters)) as Counters;
		}
	}
}
