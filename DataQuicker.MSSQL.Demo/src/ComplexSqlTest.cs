/*
 * NUnit tests that build filtered and computed selects through mapped entity objects and run them
 * with SqlProvider. SetUp calls Configuration.Initialize before each test. Each test then sets
 * field conditions or attaches a Query to the entity's QueryCondition, and finally calls Select.
 * The row-count tests check against data in the connected database. The aggregate tests instead
 * read the generated statement from db.Sql and compare its text exactly.
 */
using System;
using NUnit.Framework;
using DataQuicker.Framework;
using System.Data;

namespace DataQuicker.MSSQL.Demo
{
	[TestFixture]
	public class ComplexSqlTest
	{
		[SetUp]
		public void Initialize()
		{
			Configuration.Initialize();
		}

		[Test]
		public void SelectOrders()
		{
			Orders order = Orders.CreateInstrance();
			//Expression: RequiredDate > '8/1/1996' AND ShipCity IN ('London', 'Sao Paulo') AND (Employees.TitleOfCourtesy = 'Mr.' OR Employees.TitleOfCourtesy = 'Ms.')
			order.RequiredDate.SetCondition(SqlOperator.GreaterThan, new DateTime(1996, 8, 1));
			order.ShipCity.SetCondition(SqlOperator.In, "London", "Sao Paulo");

			Query query = new Query();
			// Both calls pass Or, so the two TitleOfCourtesy tests form the bracketed OR group.
			// The field is reached through the order's Employees association, so the filter
			// applies to the related employee.
			query.AddCondition(SqlConnector.Or, order.Employees.TitleOfCourtesy, SqlOperator.Equality, "Mr.");
			query.AddCondition(SqlConnector.Or, order.Employees.TitleOfCourtesy, SqlOperator.Equality, "Ms.");
			query.Connector = SqlConnector.And;//设置当前Query对象中的查询项之间的逻辑连接符，与它所处的查询上下文无关。
            order.QueryCondition = query;

			SqlProvider db = new SqlProvider();
			DataTable table = db.Select(order);

			//Assert the order count should be 45.
			Assert.AreEqual(45, table.Rows.Count);
		}

		/// <summary>
		/// Expression: Country = 'Mexico' OR Country = 'UK'
		/// Result : 12 records
		/// </summary>
		[Test]
		public void QueryTest1()
		{
			Customers customer = Customers.CreateInstrance();

			Query query = new Query();
			query.AddCondition(SqlConnector.Or, customer.Country, SqlOperator.Equality, "Mexico");
			query.AddCondition(SqlConnector.Or, customer.Country, SqlOperator.Equality, "UK");
			query.Connector = SqlConnector.And;//设置当前Query对象中的查询项之间的逻辑连接符，与它所处的查询上下文无关。

			customer.QueryCondition = query;

			SqlProvider db = new SqlProvider();
			DataTable table = db.Select(customer);

			Assert.AreEqual(12, table.Rows.Count);
		}

		/// <summary>
		/// Expression: Phone LIKE '%(171)%' AND (Country = 'Mexico' OR Country = 'UK') AND (City = 'Berlin' OR City = 'London')
		/// Result : 6 records
		/// </summary>
		[Test]
		public void QueryTest2()
		{
			Customers customer = Customers.CreateInstrance();
			customer.Phone.SetCondition(SqlOperator.Like, "%(171)%");

			Query query = new Query();
			query.AddCondition(SqlConnector.Or, customer.Country, SqlOperator.Equality, "Mexico");
			query.AddCondition(SqlConnector.Or, customer.Country, SqlOperator.Equality, "UK");
			query.Connector = SqlConnector.And;//设置当前Query对象中的查询项之间的逻辑连接符，与它所处的查询上下文无关。


			Query subQuery = new Query();
			subQuery.AddCondition(SqlConnector.Or, customer.City, SqlOperator.Equality, "Berlin");
			subQuery.AddCondition(SqlConnector.Or, customer.City, SqlOperator.Equality, "London");
			subQuery.Connector = SqlConnector.And;

			// Adding a Query as a condition nests it, which gives the City pair its own
			// parentheses in the expected expression.
			query.AddCondition(subQuery);

			customer.QueryCondition = query;

			SqlProvider db = new SqlProvider();
			DataTable table = db.Select(customer);

			Assert.AreEqual(6, table.Rows.Count);
		}

		/// <summary>
		/// 测试函数FAggregate，执行逻辑运算“+”
		/// </summary>
		[Test]
		public void AggregateTest_Add()
		{
			Employees employee = Employees.CreateInstrance();

			FAggregate aggregate1 = new FAggregate(FAggregate.AggregateType.Add, employee.FirstName, " ");
			// Passing aggregate1 as an operand chains the additions, FirstName + ' ' and then +
			// LastName, rendered as [FirstName]+' '+[LastName].
			FAggregate aggregate2 = new FAggregate(FAggregate.AggregateType.Add, aggregate1, employee.LastName);
			aggregate2.AliasName = "Name";
			employee.Aggregate(aggregate2);

			SqlProvider db = new SqlProvider();
			// The second argument is the column listed ahead of the aggregate, shown as
			// [Employees].[EmployeeID] AS EmployeeID in the expected text.
			db.Select(employee, employee.EmployeeID);

			string sql = "SELECT [Employees].[EmployeeID] AS EmployeeID, [Employees].[FirstName]+' '+[Employees].[LastName] AS [Name] FROM [Employees]";
			// Trim drops only leading and trailing whitespace, so every other character of the
			// generated statement must match.
			Assert.AreEqual(sql, db.Sql.Trim());
		}

		/// <summary>
		/// 测试函数FAggregate，执行汇总函数Count(*)
		/// </summary>
		[Test]
		public void AggregateTest_Count()
		{
			Employees employee = Employees.CreateInstrance();

			// A null operand with Count produces COUNT(*) in the expected SQL.
			FAggregate aggregate = new FAggregate(FAggregate.AggregateType.Count, null);
			aggregate.AliasName = "Count";
			employee.Aggregate(aggregate);

			SqlProvider db = new SqlProvider();
			db.Select(employee);

			string sql = "SELECT COUNT(*) AS [Count] FROM [Employees]";
			Assert.AreEqual(sql, db.Sql.Trim());
		}
	}
}
