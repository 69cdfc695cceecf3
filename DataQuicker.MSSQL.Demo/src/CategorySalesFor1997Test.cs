using System;
using System.Data;
using NUnit.Framework;
using DataQuicker.Framework;

namespace DataQuicker.MSSQL.Demo
{
	[TestFixture]
	public class CategorySalesFor1997Test
	{
		[SetUp]
		public void Initialize()
		{
			Configuration.Initialize();
		}

		[Test]
		public void LoadObject()
		{
			// The assertions below expect this category's row to be found and its 1997 sales to be
			// exactly 102074.31.
			CategorySalesFor1997 category = CategorySalesFor1997.CreateInstance();
			category.CategoryName += "Beverages";

			SqlProvider db = new SqlProvider();
			db.Retrieve(category);

			//Assert the Category should exist in database.
			Assert.IsTrue(category.Exist);

			//Assert that the category's sale should be not null value.
			Assert.IsFalse(category.CategorySales.IsNull);

			//Assert the sale of beverage should be 102074.31M.
			Assert.AreEqual(102074.3100M, category.CategorySales.Value);
		}

		[Test]
		public void Select()
		{
			CategorySalesFor1997 category = CategorySalesFor1997.CreateInstance();
			// The sample data holds exactly two categories above 100000, so changing the threshold
			// changes the expected count.
			category.CategorySales.SetCondition(SqlOperator.GreaterThan, 100000);

			DataTable table = new SqlProvider().Select(category);

			//Assert the result should be 2 records which sales is more than 100000.
			Assert.AreEqual(2, table.Rows.Count);
		}
	}
}
