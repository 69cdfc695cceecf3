/*
 * Maps an employee record to a class whose columns are held in framework field wrapper objects,
 * one per column, all created when the object is built. Each public property carries its column
 * string in a FieldAttribute. Its getter returns the held wrapper, and its setter copies an
 * incoming wrapper into it with Replace, so the object a caller reads stays the one this record
 * keeps. EmployeeID is marked as the primary key. The two static CreateInstrance methods obtain
 * instances through the shared PersistenceBuilder: one takes no arguments and the other passes an
 * employee key.
 */
namespace DataQuicker.Access.Demo
{
    using System;
    using DataQuicker.Framework;
    
    /// <summary>
    /// The entity string "Employees" and provider string "Access" are given as attributes.
    /// Serializable carries every field with the object, so each wrapper type must also be
    /// serializable, or runtime serialization of an employee fails.
    /// </summary>
    [DataQuicker.Framework.EntityAttribute("Employees")]
    [DataQuicker.Framework.ProviderAttribute("Access")]
    [Serializable]
    public class Employees : DataQuicker.Framework.TableMapping
    {
        /// <summary>
        /// The wrappers are created inline and no code here reassigns these fields. A getter
        /// therefore never returns null and returns the same instance every time for a given
        /// employee.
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
        
        /// <summary>
        /// The constructor adds no work beyond the inline field initializers. The static
        /// CreateInstrance methods route creation through PersistenceBuilder instead.
        /// </summary>
        public Employees()
        {
        }
        
        /// <summary>
        /// EmployeeID is the only property in this class marked with PrimaryKeyAttribute, with
        /// PKType.DBGen as its argument.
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
            // References taken earlier from the getter therefore stay tied to this record.
            set
            {
                this.mEmployeeID.Replace(value);
            }
        }
        
        /// <summary>
        /// Every property from here on follows the EmployeeID pattern. The FieldAttribute string is
        /// what the framework sees, so renaming a property does not change that string, and each
        /// setter writes through Replace.
        /// </summary>
        [DataQuicker.Framework.FieldAttribute("LastName")]
        public FString LastName
        {
            get
            {
                return this.mLastName;
            }
            set
            {
                this.mLastName.Replace(value);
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
                this.mFirstName.Replace(value);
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
                this.mTitle.Replace(value);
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
                this.mTitleOfCourtesy.Replace(value);
            }
        }
        
        /// <summary>
        /// BirthDate and HireDate are the only FDateTime wrappers. Apart from the two FInt
        /// properties, EmployeeID and ReportsTo, every other column in this class is an FString.
        /// </summary>
        [DataQuicker.Framework.FieldAttribute("BirthDate")]
        public FDateTime BirthDate
        {
            get
            {
                return this.mBirthDate;
            }
            set
            {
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
                this.mAddress.Replace(value);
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
                this.mCity.Replace(value);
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
                this.mRegion.Replace(value);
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
                this.mPostalCode.Replace(value);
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
                this.mCountry.Replace(value);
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
                this.mHomePhone.Replace(value);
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
                this.mExtension.Replace(value);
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
                this.mNotes.Replace(value);
            }
        }
        
        /// <summary>
        /// ReportsTo is held as a plain FInt column rather than as a linked Employees object.
        /// Orders, by contrast, links to Employees through an AssociationAttribute.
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
                this.mReportsTo.Replace(value);
            }
        }
        
        /// <summary>
        /// PhotoPath is the last mapped column. A new column needs both its own inline-created
        /// wrapper field and a property with a FieldAttribute in this same pattern.
        /// </summary>
        [DataQuicker.Framework.FieldAttribute("PhotoPath")]
        public FString PhotoPath
        {
            get
            {
                return this.mPhotoPath;
            }
            set
            {
                this.mPhotoPath.Replace(value);
            }
        }
        
        /// <summary>
        /// The builder's result is cast with as, so this returns null instead of throwing when the
        /// builder yields null or an object that is not an Employees.
        /// </summary>
        public static Employees CreateInstrance()
        {
            return PersistenceBuilder.Instance.CreateInstance(typeof(Employees)) as Employees;
        }
        
        /// <summary>
        /// The key is passed on to the builder to load that employee. The result is null under the
        /// same rule as the overload above.
        /// </summary>
        public static Employees CreateInstrance(int employeeId)
        {
            return PersistenceBuilder.Instance.CreateInstance(typeof(Employees), employeeId) as Employees;
        }
    }
}
