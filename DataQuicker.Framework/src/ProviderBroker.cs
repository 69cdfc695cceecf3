#region Using
using System;
using System.Reflection; 
using System.Collections;
#endregion

namespace DataQuicker.Framework
{
    /// <summary>
    /// A broker for data provider used to create the dynamic instance of data provider instatnce or provide the
    /// connection string.
    /// </summary>
    [Serializable]
    internal sealed class ProviderBroker
    { 
        // All provider information.
        private static Hashtable mProviders = new Hashtable();
        
        // Prohibited to create instance.
        private ProviderBroker(){}

        /// <summary>
        /// Adds a data provider information to collection.
        /// </summary>
        /// <param name="providerName">
        /// The id of a provider.
        /// </param>
        ///<param name="connectionString">
        /// Data provider connection string.
        ///</param>
        ///<param name="typeName">
        /// Subject will use this information to create an instance of current dataprovider dynamically.
        /// </param>
        public static void Add(string providerName, string connectionString, string typeName)
        {
            lock(mProviders)
            {
                // The first registration of a name wins; a second with other settings is ignored
                // without error.
                if(mProviders.Contains(providerName)) return;
                ProviderInfo info = new ProviderInfo(connectionString, typeName);
                mProviders.Add(providerName, info);
            }
        }

        /// <summary>
        /// Clears data provider information.
        /// </summary>
        public static void Clear()
        {
            lock(mProviders)
            {
                mProviders.Clear();
            }
        }

        /// <summary>
        /// Evaluates if the speicifc provider is existed in the collection.
        /// </summary>
        /// <param name="providerName">The provider name for data provider wants to evaluate.</param>
        /// <returns></returns>
        public static bool ContainsProvider(string providerName)
        {
            // Reads take no lock, so they can race with Add or Clear on the same table.
            return mProviders.ContainsKey(providerName);
        }

        /// <summary>
        /// Creates the data provider instance by type name, passing the provider name to its constructor.
        /// </summary>
        /// <param name="providerName">The name of the provider.</param>
        /// <returns>Returns new instance of relavent data provider.</returns>
        public static Provider CreateProvider(string providerName)
        {
            if(mProviders.ContainsKey(providerName))
            {
                ProviderInfo info = (ProviderInfo)mProviders[providerName];
                // The type must have a public constructor taking the provider name as a string; a
                // type that fails to load throws here instead of returning null.
                return Type.GetType(info.TypeName, true, true).InvokeMember("", BindingFlags.CreateInstance, 
                    null, null, new object[]{providerName}) as Provider;
            }
            // An unknown name gives null, not an exception, so callers must check the result.
            return null;
        }

        /// <summary>
        /// Retrieves the connection string.
        /// </summary>
        /// <param name="providerName">Name of the provider.</param>
        /// <returns>Connection string.</returns>
        public static string GetConnectionString(string providerName)
        {
            if(mProviders.ContainsKey(providerName))
            {
                return ((ProviderInfo)mProviders[providerName]).ConnectionString;
            }
            // An unknown name gives null, which callers cannot tell apart from a stored null.
            return null;
        }

        /// <summary>
        /// Retrieves the provider instance type name.
        /// </summary>
        /// <param name="providerName">Name of the provider.</param>
        /// <returns>Alias assembly qualified name of a <see cref="Type" />.</returns>
        public static string GetProviderTypeName(string providerName)
        {
            if(mProviders.ContainsKey(providerName))
            {
                return ((ProviderInfo)mProviders[providerName]).TypeName;
            }
            return null;
        }

        /// <summary>
        /// Holds the settings of one provider; both values are fixed once it is created.
        /// </summary>
        private class ProviderInfo
        {
            // Stores the connection string of data provider.
            private string mConnectionString;
        
            //The alias assembly qualified name of the data provider type.
            private string mTypeName;
            
            /// <summary>
            /// Constructs with connection string and type name.
            /// </summary>
            /// <param name="connectionString">The connection string of data provider.</param>
            /// <param name="typeName">The alias assembly qualified name of the data provider type.</param>
            public ProviderInfo(string connectionString, string typeName)
            {
                mConnectionString = connectionString;
                mTypeName = typeName;
            }
            
            /// <summary>
            /// Retrieves the connection string.
            /// </summary>
            public string ConnectionString
            { 
                get{ return mConnectionString; }
            }

            /// <summary>
            /// Retrieves the type name.
            /// </summary>
            public string TypeName
            { 
                get{ return mTypeName; }
            }
        }
    }
}
