using System;
using System.Xml;
using System.Windows.Forms;
using DataQuicker.Framework;

namespace DataQuicker.Tool
{
	/// <summary>
	/// Manages the DbSchema.config in the application's entry path.
	/// </summary>
	public sealed class CodeGeneratorConfiguration
	{
		#region Fields

		/// <summary>
		/// The document is loaded once in the constructor. Setters change only this in-memory copy
		/// until Save is called.
		/// </summary>
		XmlDocument doc = new XmlDocument();
		/// <summary>
		/// Every property name is appended to this prefix to form an XPath. Element names are
		/// case-sensitive, so "ConnectionString" reads Configuration/AppSettings/ConnectionString.
		/// </summary>
		readonly string Path = "Configuration/AppSettings/";

		#endregion


		#region Constructors

		/// <summary>
		/// Initializes a new instance of the CodeGeneratorConfiguration class.
		/// </summary>
		public CodeGeneratorConfiguration()
		{
			// The file is resolved against the executable's folder, not the working directory. A
			// missing file makes the constructor throw.
			string fileName = Application.StartupPath + "\\DbSchema.config";
			// With no resolver, Load does not fetch external DTDs or entities referenced by the
			// file.
			doc.XmlResolver = null;
			doc.Load( fileName );
		}

		#endregion


		#region Private Methods

		/// <summary>
		/// Gets the value represets the node value specified.
		/// </summary>
		/// <param name="path">The node path relative to the settings section.</param>
		/// <returns>the value represets the node value specified.</returns>
		private string GetNodeValue( string path )
		{
			string finalPath = Path + path;
			XmlNode node = doc.SelectSingleNode( finalPath );
			
			// A missing node reads as "", so the string getters never return null.
			if( node == null ) return "";

			return node.InnerText;
		}

		/// <summary>
		/// Sets the value of a node.
		/// </summary>
		/// <param name="path">The node path relative to the settings section.</param>
		/// <param name="value">The value.</param>
		private void SetNodeValue( string path, string value )
		{
			// A null value is rejected before the node lookup.
			Check.VerifyNotNull( value );

			string finalPath = Path + path;
			XmlNode node = doc.SelectSingleNode( finalPath );
			
			// A missing node is not created, so a value set for it is dropped and never reaches
			// the file on Save.
			if( node == null ) return;
			node.InnerText = value;
		}

		#endregion


		#region Public Methods

		/// <summary>
		/// Save the configuration file.
		/// </summary>
		public void Save()
		{
			doc.Save(Application.StartupPath + "\\DbSchema.config");
		}

		#endregion


		#region Common Properties

		/// <summary>
		/// Gets or sets the connection string of database.
		/// </summary>
		public string ConnectionString
		{
			get { return this.GetNodeValue( "ConnectionString" ); }
			set { this.SetNodeValue( "ConnectionString", value ); }
		}

		/// <summary>
		/// Gets or sets the name of namespace which the definition specified.
		/// </summary>
		public string NameSpace
		{
			get { return this.GetNodeValue( "NameSpace" ); }
			set { this.SetNodeValue( "NameSpace", value ); }
		}

		/// <summary>
		/// Gets or sets the datastore provider's name which persisting an instance.
		/// </summary>
		public string ProviderName
		{
			get { return this.GetNodeValue( "ProviderName" ); }
			set { this.SetNodeValue( "ProviderName", value ); }
		}
		
		/// <summary>
		/// Gets or sets the pkType of entity definition.
		/// </summary>
		public string PrimaryKeyType
		{
			get { return this.GetNodeValue( "PrimaryKeyType" ); }
			set { this.SetNodeValue( "PrimaryKeyType", value ); }
		}

		#endregion

		#region Access Properties

		/// <summary>
		/// Gets or sets the file name of MS Access (.mdb)
		/// </summary>
		public string AccessFileName
		{
			get { return this.GetNodeValue( "AccessFileName" ); }
			set { this.SetNodeValue( "AccessFileName", value ); }
		}

		/// <summary>
		/// Gets or Sets the password of MS Access file.
		/// </summary>
		public string AccessPassword
		{
			get { return this.GetNodeValue( "AccessPassword" ); }
			set { this.SetNodeValue( "AccessPassword", value ); }
		}

		/// <summary>
		/// Gets or sets the namespace name of MS Access entity.
		/// </summary>
		public string AccessNameSpace
		{
			get { return this.GetNodeValue( "AccessNameSpace" ); }
			set { this.SetNodeValue( "AccessNameSpace", value ); }
		}
		
		/// <summary>
		/// Gets or sets the provider of MS Access.
		/// </summary>
		public string AccessProviderName
		{
			get { return this.GetNodeValue( "AccessProviderName" ); }
			set { this.SetNodeValue( "AccessProviderName", value ); }
		}

		/// <summary>
		/// Gets or sets the primaryKeyType of MS Access entity.
		/// </summary>
		public string AccessPrimaryKeyType
		{
			get { return this.GetNodeValue( "AccessPrimaryKeyType" ); }
			set { this.SetNodeValue( "AccessPrimaryKeyType", value ); }
		}

		#endregion

		#region Logic Delete Properties
		
		/// <summary>
		/// Gets or sets whether is set logic delete to an entity.
		/// </summary>
		public bool IsLogicDelete
		{
			get 
			{
				// A missing node yields "", which bool.Parse rejects, so the result falls back to
				// false.
				string result = this.GetNodeValue( "IsLogicDelete" );
				try
				{
					return bool.Parse(result);
				}
				catch( System.FormatException )
				{
					return false;
				}
			}
			// bool.ToString writes "True" or "False", which bool.Parse reads back without regard
			// to case.
			set { this.SetNodeValue( "IsLogicDelete", value.ToString() ); }
		}
		
		/// <summary>
		/// Gets or sets the logic delete field's name.
		/// </summary>
		public string LogicDeleteName
		{
			get { return this.GetNodeValue( "LogicDeleteName" ); }
			set { this.SetNodeValue( "LogicDeleteName", value ); }
		}
		
		#endregion
	}
}
