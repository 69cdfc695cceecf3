/*
 * Maps an order record in the same way as Employees, with each column in an inline-created
 * framework wrapper exposed through a property whose setter calls Replace on the held object.
 * OrderID is the primary key. The customer and employee links are full mapping objects, Customers
 * and Employees, marked with AssociationAttribute and carrying the strings "CustomerID" and
 * "EmployeeID". Building an order therefore also builds one Customers and one Employees object,
 * with all of their field wrappers. The static CreateInstrance pair goes through
 * PersistenceBuilder, one with no arguments and one passing an order key.
 */
namespace DataQuicker.Access.Demo
{
    using System;
    using DataQuicker.Framework;
    
    /// <summary>
    /// The entity and provider attributes follow the Employees pattern. Serializable also covers
    /// the nested Customers and Employees fields, so those classes must be serializable too for an
    /// order to serialize.
    /// </summary>
    [DataQuicker.Framework.EntityAttribute("Orders")]
    [DataQuicker.Framework.ProviderAttribute("Access")]
    [Serializable]
    public class Orders : DataQuicker.Framework.TableMapping
    {
        private FInt mOrderID = new FInt();
        
        /// <summary>
        /// These two linked objects are created eagerly, so the Customers and Employees getters
        /// never return null. The Employees instance alone allocates seventeen field wrappers for
        /// every new order.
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
        /// OrderID is the only primary key in this class and uses PKType.DBGen, as EmployeeID does
        /// in Employees.
        /// </summary>
        [DataQuicker.Framework.FieldAttribute("OrderID")]
        [DataQuicker.Framework.PrimaryKeyAttribute(DataQuicker.Framework.PKType.DBGen)]
        public FInt OrderID
        {
            get
            {
                return this.mOrderID;
            }
            set
            {
                this.mOrderID.Replace(value);
            }
        }
        
        /// <summary>
        /// This association carries the string "CustomerID", the flag true and JointType.Left. The
        /// Employees link below uses the same flag and join type with "EmployeeID".
        /// </summary>
        [DataQuicker.Framework.AssociationAttribute("CustomerID", true, DataQuicker.Framework.JointType.Left)]
        public Customers Customers
        {
            get
            {
                return this.mCustomers;
            }
            // As with the field setters, the linked mapping object is never swapped. Replace runs
            // on the existing instance, so references from the getter stay
            // tied to this order.
            set
            {
                this.mCustomers.Replace(value);
            }
        }
        
        [DataQuicker.Framework.AssociationAttribute("EmployeeID", true, DataQuicker.Framework.JointType.Left)]
        public Employees Employees
        {
            get
            {
                return this.mEmployees;
            }
            set
            {
                this.mEmployees.Replace(value);
            }
        }
        
        /// <summary>
        /// The three dates are FDateTime and Freight is the only FDecimal. ShipVia and the OrderID
        /// key are the two FInt columns, and every remaining column is an FString.
        /// </summary>
        [DataQuicker.Framework.FieldAttribute("OrderDate")]
        public FDateTime OrderDate
        {
            get
            {
                return this.mOrderDate;
            }
            set
            {
                this.mOrderDate.Replace(value);
            }
        }
        
        [DataQuicker.Framework.FieldAttribute("RequiredDate")]
        public FDateTime RequiredDate
        {
            get
            {
                return this.mRequiredDate;
            }
            set
            {
                this.mRequiredDate.Replace(value);
            }
        }
        
        [DataQuicker.Framework.FieldAttribute("ShippedDate")]
        public FDateTime ShippedDate
        {
            get
            {
                return this.mShippedDate;
            }
            set
            {
                this.mShippedDate.Replace(value);
            }
        }
        
        /// <summary>
        /// ShipVia is a plain FInt value rather than an association, so unlike Customers and
        /// Employees no linked mapping object is created for it.
        /// </summary>
        [DataQuicker.Framework.FieldAttribute("ShipVia")]
        public FInt ShipVia
        {
            get
            {
                return this.mShipVia;
            }
            set
            {
                this.mShipVia.Replace(value);
            }
        }
        
        [DataQuicker.Framework.FieldAttribute("Freight")]
        public FDecimal Freight
        {
            get
            {
                return this.mFreight;
            }
            set
            {
                this.mFreight.Replace(value);
            }
        }
        
        /// <summary>
        /// ShipName through ShipCountry are all FString columns using the same get and Replace
        /// pattern, with no checks of their own.
        /// </summary>
        [DataQuicker.Framework.FieldAttribute("ShipName")]
        public FString ShipName
        {
            get
            {
                return this.mShipName;
            }
            set
            {
                this.mShipName.Replace(value);
            }
        }
        
        [DataQuicker.Framework.FieldAttribute("ShipAddress")]
        public FString ShipAddress
        {
            get
            {
                return this.mShipAddress;
            }
            set
            {
                this.mShipAddress.Replace(value);
            }
        }
        
        [DataQuicker.Framework.FieldAttribute("ShipCity")]
        public FString ShipCity
        {
            get
            {
                return this.mShipCity;
            }
            set
            {
                this.mShipCity.Replace(value);
            }
        }
        
        [DataQuicker.Framework.FieldAttribute("ShipRegion")]
        public FString ShipRegion
        {
            get
            {
                return this.mShipRegion;
            }
            set
            {
                this.mShipRegion.Replace(value);
            }
        }
        
        [DataQuicker.Framework.FieldAttribute("ShipPostalCode")]
        public FString ShipPostalCode
        {
            get
            {
                return this.mShipPostalCode;
            }
            set
            {
                this.mShipPostalCode.Replace(value);
            }
        }
        
        [DataQuicker.Framework.FieldAttribute("ShipCountry")]
        public FString ShipCountry
        {
            get
            {
                return this.mShipCountry;
            }
            set
            {
                this.mShipCountry.Replace(value);
            }
        }
        
        /// <summary>
        /// As in Employees, the as cast makes this return null when the builder result is null or
        /// is not an Orders.
        /// </summary>
        public static Orders CreateInstrance()
        {
            return PersistenceBuilder.Instance.CreateInstance(typeof(Orders)) as Orders;
        }
        
        /// <summary>
        /// Passes orderId to the builder so it can load that order. A wrong result type gives null,
        /// as in the overload above.
        /// </summary>
        public static Orders CreateInstrance(int orderId)
        {
            return PersistenceBuilder.Instance.CreateInstance(typeof(Orders), orderId) as Orders;
        }
    }
}
