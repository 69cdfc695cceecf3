/*
 * Maps the Suppliers table under provider DB1 to an object with one wrapper per column: FInt for
 * numeric columns and FString for text. Every setter passes the value to Replace on the wrapper
 * the field already holds, so each property keeps returning the same object. Email and Range carry
 * Validate attributes, a pattern and a pair of bounds. Instances come from the two static
 * factories, which ask PersistenceBuilder.Instance for the type, optionally with a supplier id.
 */
using System;
using DataQuicker.Framework;

namespace DataQuicker.MSSQL.Demo
{
	[Serializable, Provider("DB1"), Entity("Suppliers")]
	public class Suppliers : TableMapping
	{
		private FInt mSupplierID = new FInt();
		private FString mCompanyName = new FString();
		private FString mContactName = new FString();
		private FString mContactTitle = new FString();
		private FString mAddress = new FString();
		private FString mCity = new FString();
		private FString mRegion = new FString();
		private FString mPostalCode = new FString();
		private FString mCountry = new FString();
		private FString mPhone = new FString();
		private FString mFax = new FString();
		private FString mHomePage = new FString();
		private FString mEmail = new FString();
		private FInt mRange = new FInt();

		public Suppliers()
		{

		}

		/// <summary>
		/// The key is DBGen, so it is held as FInt and the int overload of CreateInstance takes
		/// it.
		/// </summary>
		[Field("SupplierID")]
		[PrimaryKey(PKType.DBGen)]
		public FInt SupplierID
		{
			get { return mSupplierID; }
			set { mSupplierID.Replace(value); }
		}

		[Field("CompanyName")]
		public FString CompanyName
		{
			get { return mCompanyName; }
			set { mCompanyName.Replace(value); }
		}

		[Field("ContactName")]
		public FString ContactName
		{
			get { return mContactName; }
			set { mContactName.Replace(value); }
		}

		[Field("ContactTitle")]
		public FString ContactTitle
		{
			get { return mContactTitle; }
			set { mContactTitle.Replace(value); }
		}

		[Field("Address")]
		public FString Address
		{
			get { return mAddress; }
			set { mAddress.Replace(value); }
		}

		[Field("City")]
		public FString City
		{
			get { return mCity; }
			set { mCity.Replace(value); }
		}

		[Field("Region")]
		public FString Region
		{
			get { return mRegion; }
			set { mRegion.Replace(value); }
		}

		[Field("PostalCode")]
		public FString PostalCode
		{
			get { return mPostalCode; }
			set { mPostalCode.Replace(value); }
		}

		[Field("Country")]
		public FString Country
		{
			get { return mCountry; }
			set { mCountry.Replace(value); }
		}

		[Field("Phone")]
		public FString Phone
		{
			get { return mPhone; }
			set { mPhone.Replace(value); }
		}

		[Field("Fax")]
		public FString Fax
		{
			get { return mFax; }
			set { mFax.Replace(value); }
		}

		[Field("HomePage")]
		public FString HomePage
		{
			get { return mHomePage; }
			set { mHomePage.Replace(value); }
		}

		[Field("Email")]
		[Validate(@"\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*")]
		public FString Email
		{
			get { return mEmail; }
			set { mEmail.Replace(value); }
		}

		[Field("Range")]
		[Validate(0, 100)]
		public FInt Range
		{
			get { return mRange; }
			set { mRange.Replace(value); }
		}

		public static Suppliers CreateInstance()
		{
			return PersistenceBuilder.Instance.CreateInstance(typeof(Suppliers)) as Suppliers;
		}

		public static Suppliers CreateInstance(int supplierID)
		{
			// The as cast yields null rather than throwing if the builder returns an object of
			// another type.
			return PersistenceBuilder.Instance.CreateInstance(typeof(Suppliers), supplierID) as Suppliers;
		}
	}
}
