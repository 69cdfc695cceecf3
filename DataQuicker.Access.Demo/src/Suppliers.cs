namespace DataQuicker.Access.Demo
{
    using System;
    using DataQuicker.Framework;

    /// <summary>
    ///Auto-Generate the class for manipulating the records in the table[Suppliers]. Please fill out the comments of this class.
    /// </summary>
    [Serializable]
    [Provider("Access")]
    [Entity("Suppliers")]
    public class Suppliers : TableMapping
    {        
	    /// <summary>
	    /// The setters never swap this object; they call Replace on the one created here, so a
	    /// reference taken from the getter stays tied to this record.
	    /// </summary>
	    private FInt mSupplierID = new DataQuicker.Framework.FInt();
        /// <summary>
        /// The comments of SupplierID
        /// </summary>
	    [PrimaryKey(PKType.DBGen)]
        [Field("SupplierID")]
	    public FInt SupplierID
	    {
		    // Never null: the field object is created with the entity, even before any record is
		    // loaded.
		    get{ return mSupplierID; }
		    set{ mSupplierID.Replace(value); }
	    }
	
	    /// <summary>
	    /// The CompanyName, ContactName and other string fields below follow the same pattern as
	    /// SupplierID: created once, and changed only through Replace.
	    /// </summary>
	    private FString mCompanyName = new DataQuicker.Framework.FString();
        /// <summary>
        /// The comments of CompanyName
        /// </summary>
	    [Field("CompanyName")]
	    public FString CompanyName
	    {
		    get{ return mCompanyName; }
		    set{ mCompanyName.Replace(value); }
	    }
	
	    private FString mContactName = new DataQuicker.Framework.FString();
        /// <summary>
        /// The comments of ContactName
        /// </summary>
	    [Field("ContactName")]
	    public FString ContactName
	    {
		    get{ return mContactName; }
		    set{ mContactName.Replace(value); }
	    }
	
	    private FString mContactTitle = new DataQuicker.Framework.FString();
        /// <summary>
        /// The comments of ContactTitle
        /// </summary>
	    [Field("ContactTitle")]
	    public FString ContactTitle
	    {
		    get{ return mContactTitle; }
		    set{ mContactTitle.Replace(value); }
	    }
	
	    private FString mAddress = new DataQuicker.Framework.FString();
        /// <summary>
        /// The comments of Address
        /// </summary>
	    [Field("Address")]
	    public FString Address
	    {
		    get{ return mAddress; }
		    set{ mAddress.Replace(value); }
	    }
	
	    private FString mCity = new DataQuicker.Framework.FString();
        /// <summary>
        /// The comments of City
        /// </summary>
	    [Field("City")]
	    public FString City
	    {
		    get{ return mCity; }
		    set{ mCity.Replace(value); }
	    }
	
	    private FString mRegion = new DataQuicker.Framework.FString();
        /// <summary>
        /// The comments of Region
        /// </summary>
	    [Field("Region")]
	    public FString Region
	    {
		    get{ return mRegion; }
		    set{ mRegion.Replace(value); }
	    }
	
	    private FString mPostalCode = new DataQuicker.Framework.FString();
        /// <summary>
        /// The comments of PostalCode
        /// </summary>
	    [Field("PostalCode")]
	    public FString PostalCode
	    {
		    get{ return mPostalCode; }
		    set{ mPostalCode.Replace(value); }
	    }
	
	    private FString mCountry = new DataQuicker.Framework.FString();
        /// <summary>
        /// The comments of Country
        /// </summary>
	    [Field("Country")]
	    public FString Country
	    {
		    get{ return mCountry; }
		    set{ mCountry.Replace(value); }
	    }
	
	    private FString mPhone = new DataQuicker.Framework.FString();
        /// <summary>
        /// The comments of Phone
        /// </summary>
	    [Field("Phone")]
	    public FString Phone
	    {
		    get{ return mPhone; }
		    set{ mPhone.Replace(value); }
	    }
	
	    private FString mFax = new DataQuicker.Framework.FString();
        /// <summary>
        /// The comments of Fax
        /// </summary>
	    [Field("Fax")]
	    public FString Fax
	    {
		    get{ return mFax; }
		    set{ mFax.Replace(value); }
	    }
	
	    private FString mHomePage = new DataQuicker.Framework.FString();
        /// <summary>
        /// The comments of HomePage
        /// </summary>
	    [Field("HomePage")]
	    public FString HomePage
	    {
		    get{ return mHomePage; }
		    set{ mHomePage.Replace(value); }
	    }
	
	    private FString mEmail = new DataQuicker.Framework.FString();
        /// <summary>
        /// The comments of Email
        /// </summary>
	    [Validate(@"\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*")]
	    [Field("Email")]
	    public FString Email
	    {
		    get{ return mEmail; }
		    set{ mEmail.Replace(value); }
	    }
	
	    /// <summary>
	    /// Validate(0, 100) gives the framework the bounds for Range.
	    /// </summary>
	    private FInt mRange = new DataQuicker.Framework.FInt();
        /// <summary>
        /// The comments of Range
        /// </summary>
	    [Validate(0, 100)]
	    [Field("Range")]
	    public FInt Range
	    {
		    get{ return mRange; }
		    set{ mRange.Replace(value); }
	    }
	
	/// <summary>
	/// Constructor
	/// </summary>
	public Suppliers()
	{
	}
	#region Coustomized the static function (add you code there)

    /// <summary>
    /// Create an instance of table[Suppliers].
    /// </summary>
    public static Suppliers CreateInstance()
    {
        // Built through PersistenceBuilder so the framework supplies the instance. The "as" cast
        // gives null rather than an exception if another type comes back.
        return PersistenceBuilder.Instance.CreateInstance(typeof(Suppliers)) as Suppliers;
    }
    
	/// <summary>
	/// Create an instance of table[Suppliers] and load the record by the specified primary key.
	/// </summary>
	public static Suppliers CreateInstance(int supplierID) 
	{
        // The supplierID is passed on as the primary key value of the record to load.
        return PersistenceBuilder.Instance.CreateInstance(typeof(Suppliers), supplierID) as Suppliers;
	}
	#endregion
    }
}
