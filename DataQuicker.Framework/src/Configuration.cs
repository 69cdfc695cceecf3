#region Using
using System;
using System.IO; 
using System.Reflection;
using System.Xml;
using System.Web;

#endregion

namespace DataQuicker.Framework
{
	/// <summary>
	/// Used to load configure settings of DataQuicker.
	/// </summary>
	[Serializable]
    public sealed class Configuration
    {
        #region Private Members
        private delegate void ConfigurationLoading(XmlDocument doc);

        /// <summary>
        /// The configuration loading handlers, registered once for every thread.
        /// </summary>
        private static ConfigurationLoading mOnLoad;

        /// <summary>
        /// A flag for current language.
        /// </summary>
        private static string mLanguage = "EN";

        /// <summary>
        /// A variable to store the the exception file name.
        /// </summary>
        private static string mExceptionFileName; 

        /// <summary>
        /// A variable to sotre the LOG information file path.
        /// </summary>
        private static string mLogFilePath;

        /// <summary>
        /// True when field values are validated on assignment.
        /// </summary>
        private static bool mIsValidateDataOnTime = true;

        /// <summary>
        /// The default provider name of each provider type.
        /// </summary>
        private static ProvidersCollection mDefaultProviders = new ProvidersCollection();
       
        private Configuration(){}
		#endregion

        /// <summary>
        /// Static constructor used to register the configuration loading handlers.
        /// </summary>
        static Configuration()
        {
            // Initialize handler list.
            mOnLoad += LoadDefaultLanguage;
            // Handlers run in this order; the default providers step must follow the providers
            // step because it checks each name against the registered broker entries.
            mOnLoad += LoadExceptionXmlFile;
            mOnLoad += LoadLogFilePath;
            mOnLoad += LoadProviders;
            mOnLoad += LoadDefaultProviders;
            mOnLoad += LoadValidateDataOnTimeSetting;
            mOnLoad += LoadClass;
        }

        /// <summary>
        /// Initializes the system.
        /// </summary>
        public static void Initialize()
        {
            // Reset runs first so repeated calls do not keep values from a previous load; the log
            // path and broker entries are not reset here.
            Reset();
			XmlDocument doc = new XmlDocument();
			// The file is read from the bin or current directory; a missing file throws from Load
			// before any handler runs.
			doc.Load(ConfigFileName);
			mOnLoad(doc);
        }

        public static void Reset()
        {
            // Goes through the property, so in a web request with a session it writes the session
            // value instead of the field.
            Language = "EN";
            mExceptionFileName = "";
            mIsValidateDataOnTime = true;
            mDefaultProviders = new ProvidersCollection();
        }

		/// <summary>
		/// Load configure setting of default language of exception content.
		/// </summary>
		/// <param name="doc">The configuration file in XmlDocument format.</param>
		private static void LoadDefaultLanguage(XmlDocument doc)
		{
			XmlNodeList xmlLanguageNodes = doc.GetElementsByTagName("Language");
  
			if (xmlLanguageNodes == null || xmlLanguageNodes.Count <= 0)
			{
				return;
			}

			XmlNode node = xmlLanguageNodes[0];

			// Only the first Language element is read; without a Default attribute the default stays.
			if(node.Attributes["Default"] != null) Language = node.Attributes["Default"].Value;
		}

		/// <summary>
		/// Loads the exception xml file.
		/// </summary>
		/// <param name="doc">Configuration file.</param>
		private static void LoadExceptionXmlFile(XmlDocument doc)
		{
            string exceptionFileName;

			// Configuration node exception.
			XmlNodeList xmlExceptionNodes = doc.GetElementsByTagName("Exception");

			if (xmlExceptionNodes == null ||  xmlExceptionNodes.Count <= 0)
			{
				// With no Exception element, the file is expected next to the binaries under this
				// fixed name.
				exceptionFileName = CurrentDirectory + "\\DQExcetion.xml";
			}
			else
			{
				XmlNode node = xmlExceptionNodes[0];
				exceptionFileName = node.Attributes["FileName"].Value;
			}

            // Checked at load so a wrong path fails at start-up, not when the first message is
            // looked up.
            if (!File.Exists(exceptionFileName))
            {
                throw new DQException(string.Format("The exception XML file {0} doesn't exist.", exceptionFileName), true);
            }

            mExceptionFileName = exceptionFileName;
		}
        
        /// <summary>
        /// Load configure setting of LOG information file.
        /// </summary>
        /// <param name="doc">Configuration file.</param>
        private static void LoadLogFilePath(XmlDocument doc)
        {
            XmlNode node  = doc.SelectSingleNode("Configuration/Log");
            // A Log element with no Path attribute takes the default folder too.
            if(node == null || node.Attributes["Path"] == null || Kit.IsEmpty(node.Attributes["Path"].Value))
            {
                mLogFilePath = CurrentDirectory + "\\Log";
            }
            else
            {
                mLogFilePath = node.Attributes["Path"].Value;
            }
            if(!Directory.Exists(mLogFilePath))
            {
                // Created on load so later log writes need not check for the folder.
                Directory.CreateDirectory(mLogFilePath);
            }
        }
		
		private static void LoadProviders(XmlDocument doc)
		{
			XmlNodeList xmlBrokerNodes = doc.GetElementsByTagName("Provider");
 
			if(xmlBrokerNodes == null || xmlBrokerNodes.Count <= 0)
			{
				return;
			}

            // The broker is cleared only when at least one Provider element exists; otherwise old
            // entries stay.
            ProviderBroker.Clear();
			foreach(XmlNode node in xmlBrokerNodes)
			{
                string providerName = "", value = "", typeName = "", connectionString = "";
                try
                {
                    // A missing Name, Value or Type attribute throws a null reference, turned into
                    // error 10007 below.
                    providerName = node.Attributes["Name"].Value;
                    value        = node.Attributes["Value"].Value;
                    typeName     = node.Attributes["Type"].Value;
                    if(node.Attributes["OLEConnectionString"] != null 
                        && !Kit.IsEmpty(node.Attributes["OLEConnectionString"].Value))
                    {
                        connectionString = node.Attributes["OLEConnectionString"].Value;
                    }
                    
                }
                catch(System.Exception e)
                {
                    throw new DQException("10007", e);
                }
                catch
                {
                    throw new DQException("10007");
                }
				
                if(!ProviderBroker.ContainsProvider(providerName))
                {
                    // With throwOnError true, a bad type name throws here, so the null check after
                    // it is never reached.
                    Type t = Type.GetType(typeName, true, true);
                    if(t == null)
                    {
                        throw new DQException("10002", typeName);
                    }
			
                    // Registered before the test instance is built, because the provider
                    // constructor may look itself up by name.
                    ProviderBroker.Add(providerName, value, typeName);
			        
                    // An instance is built once here so a bad provider class fails at start-up;
                    // the object itself is not kept.
                    t.InvokeMember("", BindingFlags.CreateInstance, null, null, new string[]{providerName});
                    if(!Kit.IsEmpty(connectionString))
                    {
                        //Create dbschema.
                        Provider.DbSchemas.GetDbSchema(providerName).Initialize(connectionString);
                    }
                }
			}
		}

        /// <summary>
        /// Every Object type must load by name; a failure throws 10019, and each created instance
        /// is disposed right away.
        /// </summary>
        private static void LoadClass(XmlDocument doc)
        {
            XmlNodeList xmlClassNodes = doc.GetElementsByTagName("Object");
 
            if(xmlClassNodes == null || xmlClassNodes.Count <= 0)
            {
                return;
            }

            foreach(XmlNode node in xmlClassNodes)
            {
                string typeName = node.Attributes["Type"].Value;

                Type entityType  = Type.GetType(typeName);
                if(entityType == null)
                {
                    throw new DQException("10019", typeName);
                }
                PersistenceBuilder.Instance.CreateInstance(entityType).Dispose();
            }
        }

        private static void LoadValidateDataOnTimeSetting(XmlDocument doc)
        {
            XmlNode node = doc.SelectSingleNode("./Configuration/ValidateRunTime");
            if(node == null)
            {
                return;
            }
            if(node.Attributes["Value"] != null && 
                string.Compare(node.Attributes["Value"].Value, bool.FalseString, true) == 0)
            {
                mIsValidateDataOnTime = false;
            }
        }

        private static void LoadDefaultProviders(XmlDocument doc)
        {
            XmlNodeList nodes = doc.SelectNodes("./Configuration/ProviderDefaultName2Types/ProviderDefaultName2Type");
            if(nodes == null || nodes.Count == 0)
            {
                return;
            }
            foreach(XmlNode node in nodes)
            {
                if(node.Attributes["Name"] == null || Kit.IsEmpty(node.Attributes["Name"].Value))
                {
                    throw new DQException("10041");
                }
                if(node.Attributes["Type"] == null || Kit.IsEmpty(node.Attributes["Type"].Value))
                {
                    throw new DQException("10041");
                }

                string providerName = node.Attributes["Name"].Value;
                string typeName = node.Attributes["Type"].Value;
                if(ProviderBroker.ContainsProvider(providerName))
                {
                    string providerTypeName = ProviderBroker.GetProviderTypeName(providerName);
                    // The type here must match the registered provider's type text exactly, with
                    // case counting.
                    if(string.Compare(typeName, providerTypeName) != 0)
                    {
                        throw new DQException("10042");
                    }
                    // Looked up as LoadProviders does, so the key is never null.
                    Type providerType = Type.GetType(providerTypeName, true, true);
                    // Each provider type may have only one default name; a second one raises
                    // 10044.
                    if(mDefaultProviders.Contains(providerType))
                    {
                        throw new DQException("10044", providerTypeName);
                    }
                    mDefaultProviders.Add(providerType, providerName);
                }
                else
                {
                    // A default must refer to a provider already declared under Provider elements.
                    throw new DQException("10042");
                }
            }            
        }

		#region Public Methods

		/// <summary>
		/// Retrieves or setting the default language of exception.
		/// </summary>
		public static string Language
		{
			get
			{
				// In a web request a non-blank session value overrides the field, so each
				// user session can pick its own language.
				if(HttpContext.Current != null && HttpContext.Current.Session != null
                    && HttpContext.Current.Session["DataQuickerExceptionLanguageSetting"] != null
                    && HttpContext.Current.Session["DataQuickerExceptionLanguageSetting"].ToString().Trim().Length != 0)
				{
					return HttpContext.Current.Session["DataQuickerExceptionLanguageSetting"].ToString();
				}
					
				return mLanguage;
			}
			set
			{
				// Inside a request with a session the value goes only to the session, so the field
				// keeps its earlier value.
				if (HttpContext.Current != null && HttpContext.Current.Session != null)
				{
					HttpContext.Current.Session["DataQuickerExceptionLanguageSetting"] = value;
				}
				else
				{
					mLanguage = value;
				}
			}
		}

		/// <summary>
		/// Retrieves the exception file name.
		/// </summary>
		public static string ExceptionFileName
		{
			get{ return mExceptionFileName; }
		}

		/// <summary>
		/// Retrieves the file Path of LOG.
		/// </summary>
		public static string LogFilePath
		{
			get{ return mLogFilePath; }
		}

        public static ProvidersCollection DefaultProviders
        {
            get{ return mDefaultProviders;}
        }

        public static bool IsValidateDataOnTime
        {
            get{ return mIsValidateDataOnTime; }
        }

		#endregion

        #region Public Static

        /// <summary>
        /// Retrieves the current directory.
        /// </summary>
        public static string CurrentDirectory
		{
            get
            {
                try
                {
                    // Outside ASP.NET, failures here (ArgumentException on .NET Framework,
                    // NullReferenceException on Mono) fall back to the process directory, and
                    // finally to an empty string, which makes paths relative.
                    return HttpRuntime.BinDirectory;
                }
                catch(Exception)
                {
                    try
                    {
                        return Environment.CurrentDirectory;
                    }
                    catch(ArgumentException)
                    {
                        return "";
                    }
                }
            }
		}

        public static string ConfigFileName
        {
            // The config file must sit in the directory given by CurrentDirectory under this fixed
            // name.
            get{ return CurrentDirectory + "\\DataQuicker.config"; }
        }
        #endregion
    }
}
