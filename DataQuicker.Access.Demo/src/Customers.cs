/*
 * Maps one customer row to a persistent object whose eleven text columns are each held in an
 * FString that lives as long as the object. Getters hand out that field object, so callers read or
 * set it in place. Setters copy a value into it through FieldMapping.Replace. Both static
 * factories leave building the object, with or without a key value, to
 * PersistenceBuilder.Instance.
 */
using System;
using DataQuicker.Framework;

namespace DataQuicker.Access.Demo
{
	/// <summary>
	/// Maps to the Customers table; the key CustomerID is set by the caller.
	/// </summary>
	[Serializable, Provider("Access"), Entity("Customers")]
	public class Customers : TableMapping
	{
		/// <summary>
		/// Created once here and never swapped: the properties return and fill these same
		/// instances, so a field obtained earlier keeps seeing later assignments.
		/// </summary>
		private FString mCustomerID = new FString();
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

		public Customers()
		{
		}

		[Field("CustomerID")]
		[PrimaryKey(PKType.None)]
		public FString CustomerID
		{
			get { return mCustomerID; }
			// Copies the given field's value, converting it, and validating it when validation is
			// on; a null field stores NULL.
			set { mCustomerID.Replace(value); }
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

		/// <summary>
		/// The result is null when the builder returns anything but a Customers, because of the as
		/// cast.
		/// </summary>
		public static Customers CreateInstrance()
		{
			return PersistenceBuilder.Instance.CreateInstance(typeof(Customers)) as Customers;
		}

		public static Customers CreateInstrance(string customerID)
		{
			return PersistenceBuilder.Instance.CreateInstance(typeof(Customers), customerID) as Customers;
		}
	}
}
