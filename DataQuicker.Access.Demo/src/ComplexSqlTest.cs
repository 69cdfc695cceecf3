/*
 * Tests the query builder against the configured database through JetProvider. Field conditions,
 * an attached Query of OR-joined conditions, and FAggregate expressions are set on an entity
 * before Select. Row-count tests depend on the table contents. The aggregate tests compare the
 * generated SQL text that the provider keeps in Sql.
 */
namespace DataQuicker.Access.Demo
{
    using System;
    using NUnit.Framework;
    using DataQuicker.Framework;

    [TestFixture]
    public class ComplexSqlTest
    {
        [SetUp]
        public void Initialize()
        {
            // NUnit runs this before each test, so Configuration.Initialize comes ahead of every
            // JetProvider created below.
            Configuration.Initialize();
        }

        [Test]
        public void SelectOrders()
        {
            Orders orders = Orders.CreateInstrance();
            orders.RequiredDate.SetCondition(SqlOperator.GreaterThan, new DateTime(1996, 8, 1));
            // SqlOperator.In takes an array, here of two city values.
            orders.ShipCity.SetCondition(SqlOperator.In, new string[]{"London", "Sao Paulo"});
            Query query = new Query();
            // Both conditions use SqlConnector.Or on the same TitleOfCourtesy field, reached
            // through the related orders.Employees entity.
            query.AddCondition(SqlConnector.Or, orders.Employees.TitleOfCourtesy, SqlOperator.Equality, new string[]{"Mr."});
            query.AddCondition(SqlConnector.Or, orders.Employees.TitleOfCourtesy, SqlOperator.Equality, new string[]{"Ms."});
            // Connector is set only after the conditions are added, and the query is then attached
            // to the entity through QueryCondition.
            query.Connector = SqlConnector.And;
            
            orders.QueryCondition = query;
            JetProvider provider = new JetProvider();
            System.Data.DataTable table = provider.Select(orders);
            // The expected 43 rows comes from the database's data under the combined filter.
            Assert.AreEqual(43, table.Rows.Count);
        }

        [Test]
        public void QueryTest()
        {
            Customers customers = Customers.CreateInstrance();
            
            Query query = new Query();
            query.AddCondition(SqlConnector.Or, customers.Country, SqlOperator.Equality, new string[]{"Mexico"});
            query.AddCondition(SqlConnector.Or, customers.Country, SqlOperator.Equality, new string[]{"UK"});
            query.Connector = SqlConnector.And;
            
            customers.QueryCondition = query;
            JetProvider provider = new JetProvider();
            System.Data.DataTable table = provider.Select(customers);
            Assert.AreEqual(12, table.Rows.Count);
        }

        [Test]
        public void AggregateTest_Add()
        {
            Employees emp = Employees.CreateInstrance();
            FAggregate field = new FAggregate(FAggregate.AggregateType.Add, emp.FirstName, " ");
            // The aggregates nest: the first joins FirstName and " ", and this one joins that
            // result and LastName, giving the [FirstName]+' '+[LastName] expression in the
            // expected SQL.
            FAggregate id = new FAggregate(FAggregate.AggregateType.Add, field, emp.LastName);
            id.AliasName = "Name";
            emp.Aggregate(id);
            JetProvider provider = new JetProvider();
            // EmployeeID is passed as the selected column, so it comes before the aliased
            // aggregate in the expected SQL.
            provider.Select(emp, emp.EmployeeID);
            string sql = @"SELECT [Employees].[EmployeeID] AS EmployeeID, [Employees].[FirstName]+' '+[Employees].[LastName] AS [Name] FROM [Employees]";
            Assert.AreEqual(sql, provider.Sql.Trim());
        }

        [Test]
        public void AggregateTest_Count()
        {
            Employees emp = Employees.CreateInstrance();
            // Count with a null field appears as COUNT(*) in the expected SQL.
            FAggregate field = new FAggregate(FAggregate.AggregateType.Count, null);
            field.AliasName = "Count";
            emp.Aggregate(field);
            JetProvider provider = new JetProvider();
            // An empty FieldMapping array leaves the aggregate as the only selected column.
            provider.Select(emp, new FieldMapping[0]);
            string sql = @"SELECT COUNT(*) AS [Count] FROM [Employees]";
            Assert.AreEqual(sql, provider.Sql.Trim());
        }
    }
}
