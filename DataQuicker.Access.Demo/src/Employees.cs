namespace DataQuicker.Access.Demo
{
    using System;
    using DataQuicker.Framework;
    
    /// <summary>
    /// Maps this class to the Employees table for the Access provider. The table name comes from
    /// the attribute argument. Serializable lets a record pass through .NET serialization.
    /// </summary>
    [DataQuicker.Framework.EntityAttribute("Employees")]
    [DataQuicker.Framework.ProviderAttribute("Access")]
    [Serializable]
    public class Employees : DataQuicker.Framework.TableMapping
    {
        /// <summary>
        /// Every field object is created here. No setter ever reassigns one, so each getter returns
        /// the same non-null object for the life of the record.
        /// </summary>
        private FInt mEmployeeID = new FInt();
        
        private FString mLastName = new FString();
        
        private FString mFirstName = new FString();
        
        private FString mTitle = new FString();
        
        private FString mTitleOfCourtesy = new FString();
        
        private FDateTime mBirthDate = new FDateTime();
        
        private FDateTime mHireDate = new FDateTime();
        
        private FString mAddress = new FString();
        
        private FString mCity = new FString();
        
        private FString mRegion = new FString();
        
        private FString mPostalCode = new FString();
        
        private FString mCountry = new FString();
        
        private FString mHomePhone = new FString();
        
        private FString mExtension = new FString();
        
        private FString mNotes = new FString();
        
        private FInt mReportsTo = new FInt();
        
        private FString mPhotoPath = new FString();
        
        public Employees()
        {
        }
        
        /// <summary>
        /// This is the key column, marked with PKType.DBGen. CreateInstrance(int) takes a value for
        /// this column to load one record.
        /// </summary>
        [DataQuicker.Framework.FieldAttribute("EmployeeID")]
        [DataQuicker.Framework.PrimaryKeyAttribute(DataQuicker.Framework.PKType.DBGen)]
        public FInt EmployeeID
        {
            get
            {
                return this.mEmployeeID;
            }
            // The value is handed to Replace on the existing field instead of being assigned.
            // References taken earlier from the getter therefore stay tied to this record. The
            // casts send the call through FieldMapping's Replace, whatever overloads the field
            // type adds.
            set
            {
                ((FieldMapping)this.mEmployeeID).Replace((FieldMapping)value);
            }
        }
        
        [DataQuicker.Framework.FieldAttribute("LastName")]
        public FString LastName
        {
            get
            {
                return this.mLastName;
            }
            set
            {
                ((FieldMapping)this.mLastName).Replace((FieldMapping)value);
            }
        }
        
        [DataQuicker.Framework.FieldAttribute("FirstName")]
        public FString FirstName
        {
            get
            {
                return this.mFirstName;
            }
            set
            {
                ((FieldMapping)this.mFirstName).Replace((FieldMapping)value);
            }
        }
        
        [DataQuicker.Framework.FieldAttribute("Title")]
        public FString Title
        {
            get
            {
                return this.mTitle;
            }
            set
            {
                ((FieldMapping)this.mTitle).Replace((FieldMapping)value);
            }
        }
        
        [DataQuicker.Framework.FieldAttribute("TitleOfCourtesy")]
        public FString TitleOfCourtesy
        {
            get
            {
                return this.mTitleOfCourtesy;
            }
            set
            {
                ((FieldMapping)this.mTitleOfCourtesy).Replace((FieldMapping)value);
            }
        }
        
        [DataQuicker.Framework.FieldAttribute("BirthDate")]
        public FDateTime BirthDate
        {
            get
            {
                return this.mBirthDate;
            }
            set
            {
                // The FDateTime setters call Replace directly, without the FieldMapping casts the
                // other setters use.
                this.mBirthDate.Replace(value);
            }
        }
        
        [DataQuicker.Framework.FieldAttribute("HireDate")]
        public FDateTime HireDate
        {
            get
            {
                return this.mHireDate;
            }
            set
            {
                this.mHireDate.Replace(value);
            }
        }
        
        [DataQuicker.Framework.FieldAttribute("Address")]
        public FString Address
        {
            get
            {
                return this.mAddress;
            }
            set
            {
                ((FieldMapping)this.mAddress).Replace((FieldMapping)value);
            }
        }
        
        [DataQuicker.Framework.FieldAttribute("City")]
        public FString City
        {
            get
            {
                return this.mCity;
            }
            set
            {
                ((FieldMapping)this.mCity).Replace((FieldMapping)value);
            }
        }
        
        [DataQuicker.Framework.FieldAttribute("Region")]
        public FString Region
        {
            get
            {
                return this.mRegion;
            }
            set
            {
                ((FieldMapping)this.mRegion).Replace((FieldMapping)value);
            }
        }
        
        [DataQuicker.Framework.FieldAttribute("PostalCode")]
        public FString PostalCode
        {
            get
            {
                return this.mPostalCode;
            }
            set
            {
                ((FieldMapping)this.mPostalCode).Replace((FieldMapping)value);
            }
        }
        
        [DataQuicker.Framework.FieldAttribute("Country")]
        public FString Country
        {
            get
            {
                return this.mCountry;
            }
            set
            {
                ((FieldMapping)this.mCountry).Replace((FieldMapping)value);
            }
        }
        
        [DataQuicker.Framework.FieldAttribute("HomePhone")]
        public FString HomePhone
        {
            get
            {
                return this.mHomePhone;
            }
            set
            {
                ((FieldMapping)this.mHomePhone).Replace((FieldMapping)value);
            }
        }
        
        [DataQuicker.Framework.FieldAttribute("Extension")]
        public FString Extension
        {
            get
            {
                return this.mExtension;
            }
            set
            {
                ((FieldMapping)this.mExtension).Replace((FieldMapping)value);
            }
        }
        
        [DataQuicker.Framework.FieldAttribute("Notes")]
        public FString Notes
        {
            get
            {
                return this.mNotes;
            }
            set
            {
                ((FieldMapping)this.mNotes).Replace((FieldMapping)value);
            }
        }
        
        /// <summary>
        /// ReportsTo is mapped as a plain FInt column with no AssociationAttribute, unlike the
        /// links on Orders.
        /// </summary>
        [DataQuicker.Framework.FieldAttribute("ReportsTo")]
        public FInt ReportsTo
        {
            get
            {
                return this.mReportsTo;
            }
            set
            {
                ((FieldMapping)this.mReportsTo).Replace((FieldMapping)value);
            }
        }
        
        [DataQuicker.Framework.FieldAttribute("PhotoPath")]
        public FString PhotoPath
        {
            get
            {
                return this.mPhotoPath;
            }
            set
            {
                ((FieldMapping)this.mPhotoPath).Replace((FieldMapping)value);
            }
        }
        
        /// <summary>
        /// Creates the record through PersistenceBuilder.Instance rather than new. If the builder
        /// returns any other type, the as cast yields null instead of throwing.
        /// </summary>
        public static Employees CreateInstrance()
        {
            return PersistenceBuilder.Instance.CreateInstance(typeof(Employees)) as Employees;
        }
        
        /// <summary>
        /// The key is boxed into a one-element object array for the builder. The result is null
        /// under the same rule as the overload above.
        /// </summary>
        public static Employees CreateInstrance(int employeeId)
        {
            return PersistenceBuilder.Instance.CreateInstance(typeof(Employees), new object[] { employeeId }) as Employees;
        }
    }
}
