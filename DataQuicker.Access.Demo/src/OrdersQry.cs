/*
 * Maps a row of an orders view to an object that is selected and loaded only, since it derives
 * from ViewMapping. The object holds the key OrderID, the order dates, the shipping data, the
 * customer's address columns and two associated objects. The associated Customers and Employees
 * objects are owned here and joined through the CustomerID and EmployeeID columns. Their setters
 * copy another object's values into them rather than swapping them. Conditions set on their fields
 * are gathered in the conditions of the object at the top of the parent chain
 * (EntityMapping.Root), so a select can filter on customer or employee columns.
 */
using System;
using DataQuicker.Framework;

namespace DataQuicker.Access.Demo
{
	/// <summary>
	/// Maps to the view [Orders Qry], with the customer and the employee of each order.
	/// </summary>
	[Serializable, Provider("Access"), Entity("Orders Qry")]
	public class OrdersQry : ViewMapping
	{
		/// <summary>
		/// FInt reads 0 while NULL, so a zero OrderID does not tell an unset key from a stored 0.
		/// </summary>
		private FInt mOrderID = new FInt();
		/// <summary>
		/// Owned for the object's whole life; Customer and Employee always return these instances.
		/// </summary>
		private Customers mCustomer = new Customers();
		private Employees mEmployee = new Employees();
		private FDateTime mOrderDate = new FDateTime();
		private FDateTime mRequiredDate = new FDateTime();
		private FDateTime mShippedDate = new FDateTime();
		private FInt mShipVia = new FInt();
		/// <summary>
		/// Reads 0 while NULL; values are converted with Convert.ToDecimal in the invariant
		/// culture.
		/// </summary>
		private FDecimal mFreight = new FDecimal();
		private FString mShipName = new FString();
		private FString mShipAddress = new FString();
		private FString mShipCity = new FString();
		private FString mShipRegion = new FString();
		private FString mShipPostalCode = new FString();
		private FString mShipCountry = new FString();
		private FString mCompanyName = new FString();
		private FString mAddress = new FString();
		private FString mCity = new FString();
		private FString mRegion = new FString();
		private FString mPostalCode = new FString();
		private FString mCountry = new FString();

		public OrdersQry()
		{
		}

		[Field("OrderID")]
		[PrimaryKey(PKType.None)]
		public FInt OrderID
		{
			get { return mOrderID; }
			set { mOrderID.Replace(value); }
		}

		[Association("CustomerID")]
		public Customers Customer
		{
			get { return mCustomer; }
			// EntityMapping.Replace copies the fields and associated objects by position, then the
			// Exist flag; a null value or this same object leaves it unchanged.
			set { mCustomer.Replace(value); }
		}

		[Association("EmployeeID")]
		public Employees Employee
		{
			get { return mEmployee; }
			set { mEmployee.Replace(value); }
		}

		[Field("OrderDate")]
		public FDateTime OrderDate
		{
			get { return mOrderDate; }
			set { mOrderDate.Replace(value); }
		}

		[Field("RequiredDate")]
		public FDateTime RequiredDate
		{
			get { return mRequiredDate; }
			set { mRequiredDate.Replace(value); }
		}

		[Field("ShippedDate")]
		public FDateTime ShippedDate
		{
			get { return mShippedDate; }
			set { mShippedDate.Replace(value); }
		}

		[Field("ShipVia")]
		public FInt ShipVia
		{
			get { return mShipVia; }
			set { mShipVia.Replace(value); }
		}

		[Field("Freight")]
		public FDecimal Freight
		{
			get { return mFreight; }
			set { mFreight.Replace(value); }
		}

		[Field("ShipName")]
		public FString ShipName
		{
			get { return mShipName; }
			set { mShipName.Replace(value); }
		}

		[Field("ShipAddress")]
		public FString ShipAddress
		{
			get { return mShipAddress; }
			set { mShipAddress.Replace(value); }
		}

		[Field("ShipCity")]
		public FString ShipCity
		{
			get { return mShipCity; }
			set { mShipCity.Replace(value); }
		}

		[Field("ShipRegion")]
		public FString ShipRegion
		{
			get { return mShipRegion; }
			set { mShipRegion.Replace(value); }
		}

		[Field("ShipPostalCode")]
		public FString ShipPostalCode
		{
			get { return mShipPostalCode; }
			set { mShipPostalCode.Replace(value); }
		}

		[Field("ShipCountry")]
		public FString ShipCountry
		{
			get { return mShipCountry; }
			set { mShipCountry.Replace(value); }
		}

		/// <summary>
		/// These have the same column names as in Customers, but QualifiedName prefixes this
		/// object's own mapping name. Conditions here therefore target the view's columns, not the
		/// associated customer's.
		/// </summary>
		[Field("CompanyName")]
		public FString CompanyName
		{
			get { return mCompanyName; }
			set { mCompanyName.Replace(value); }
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

		public static OrdersQry CreateInstance()
		{
			return PersistenceBuilder.Instance.CreateInstance(typeof(OrdersQry)) as OrdersQry;
		}

		/// <summary>
		/// The key is passed as an int to match the FInt OrderID.
		/// </summary>
		public static OrdersQry CreateInstance(int orderID)
		{
			return PersistenceBuilder.Instance.CreateInstance(typeof(OrdersQry), orderID) as OrdersQry;
		}
	}
}

namespace DataQuicker.Access.Demo.Queries
{
	// OrdersTest and SafetyTest import this namespace; the demo's view classes stay in DataQuicker.Access.Demo.
}
