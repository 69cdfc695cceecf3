using System;
using DataQuicker.Framework;

namespace DataQuicker.MSSQL.Demo
{
	/// <summary>
	/// Maps to the view [Category Sales for 1997]; it has no key, so it is loaded by the fields that are set.
	/// </summary>
	[Serializable, Provider("DB1"), Entity("Category Sales for 1997")]
	public class CategorySalesFor1997 : ViewMapping
	{
		private FString mCategoryName = new FString();
		private FDecimal mCategorySales = new FDecimal();

		public CategorySalesFor1997()
		{
		}

		[Field("CategoryName")]
		public FString CategoryName
		{
			get { return mCategoryName; }
			set { mCategoryName.Replace(value); }
		}

		[Field("CategorySales")]
		public FDecimal CategorySales
		{
			get { return mCategorySales; }
			set { mCategorySales.Replace(value); }
		}

		public static CategorySalesFor1997 CreateInstance()
		{
			return PersistenceBuilder.Instance.CreateInstance(typeof(CategorySalesFor1997)) as CategorySalesFor1997;
		}
	}
}
