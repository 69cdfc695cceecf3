/*
 * Maps the Orders table with the customer and the employee of each order, which are stored as the
 * CustomerID and EmployeeID foreign key columns. SqlAnalyzer uses the two associations both ways:
 * inserts and updates write each associated object's primary key into its column, and selects join
 * the associated tables into one FROM clause.
 */
using System;
using DataQuicker.Framework;

namespace DataQuicker.MSSQL.Demo
{
	/// <summary>
	/// Maps to the Orders table, with the customer and the employee of each order joined by a left join.
	/// </summary>
	[Serializable, Provider("DB1"), Entity("Orders")]
	public class Orders : TableMapping
	{
		private FInt mOrderID = new FInt();
		/// <summary>
		/// These instances supply the foreign key values: an insert writes [CustomerID] and
		/// [EmployeeID] after the order's own fields, each as a parameter taken from the associated
		/// object's primary key.
		/// </summary>
		private Customers mCustomers = new Customers();
		private Employees mEmployees = new Employees();
		private FDateTime mOrderDate = new FDateTime();
		private FDateTime mRequiredDate = new FDateTime();
		private FDateTime mShippedDate = new FDateTime();
		private FInt mShipVia = new FInt();
		private FDecimal mFreight = new FDecimal();
		private FString mShipName = new FString();
		private FString mShipAddress = new FString();
		private FString mShipCity = new FString();
		private FString mShipRegion = new FString();
		private FString mShipPostalCode = new FString();
		private FString mShipCountry = new FString();

		public Orders()
		{
		}

		/// <summary>
		/// OrderID is generated by the database, so an insert leaves it out of the column list; it
		/// still identifies the row in updates, deletes and loads by key.
		/// </summary>
		[Field("OrderID")]
		[PrimaryKey(PKType.DBGen)]
		public FInt OrderID
		{
			get { return mOrderID; }
			set { mOrderID.Replace(value); }
		}

		/// <summary>
		/// In a select, the first join reads [Orders], then the join type's SQL text, then
		/// [Customers] ON [Orders].[CustomerID]= the Customers key. The next join wraps all of that
		/// in brackets before adding itself. If an associated type maps no key, GetPrimaryKey
		/// throws.
		/// </summary>
		[Association("CustomerID", true, JointType.Left)]
		public Customers Customers
		{
			get { return mCustomers; }
			set { mCustomers.Replace(value); }
		}

		[Association("EmployeeID", true, JointType.Left)]
		public Employees Employees
		{
			get { return mEmployees; }
			set { mEmployees.Replace(value); }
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

		public static Orders CreateInstrance()
		{
			return PersistenceBuilder.Instance.CreateInstance(typeof(Orders)) as Orders;
		}

		public static Orders CreateInstrance(int orderID)
		{
			return PersistenceBuilder.Instance.CreateInstance(typeof(Orders), orderID) as Orders;
		}
	}
}
