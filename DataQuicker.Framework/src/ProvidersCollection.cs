using System;
using System.Collections;

namespace DataQuicker.Framework
{
    /// <summary>
    /// A class to manage the mappings of provider name to one of provider type.
    /// </summary>
    public class ProvidersCollection
    {
        // A collection to store the mappings between provider type and provider name.
        private Hashtable mCollection = new Hashtable();

        /// <summary>
        /// Adds a mapping between provider type and provider name. 
        /// </summary>
        /// <param name="providerType">The provider type.</param>
        /// <param name="providerName">The provider name.</param>
        public void Add(Type providerType, string providerName)
        {
            // The first name registered for a type wins; later adds for the same type are ignored
            // silently.
            if(!mCollection.ContainsKey(providerType))
            {
                mCollection.Add(providerType, providerName);
            }   
        }

        /// <summary>
        /// Clears all mappings in collection.
        /// </summary>
        public void Clear()
        {
            mCollection.Clear();
        }

        /// <summary>
        /// Evaluates if the mapping is matched, see the mapping between broker name and type name in cofiguration file. 
        /// The comparison is case sensitive.
        /// </summary>
        /// <param name="providerType">The provider type.</param>
        /// <param name="providerName">The provider name.</param>
        /// <returns></returns>
        public bool Match(Type providerType, string providerName)
        {
            string registeredName = mCollection[providerType] as string;
            // An unknown type or an empty name is never a match, even when the name passed in is
            // also empty.
            if(Kit.IsEmpty(registeredName)) return false;
            // Exact, case-sensitive comparison: "Sql" and "sql" do not match.
            return string.Compare(registeredName, providerName) == 0;
        }

        /// <summary>
        /// Retrieves the provider name, if not found "Provider type is defined in collction but unknown."(10043).
        /// </summary>
        /// <param name="providerType">The provider type.</param>
        /// <returns></returns>
        public string GetProviderName(Type providerType)
        {
            if(!Contains(providerType))
            {
                // Throws rather than returning null, so callers can rely on a name coming back.
                throw new DQException("10043", providerType.FullName);
            }
            return mCollection[providerType].ToString();
        }

        /// <summary>
        /// Evaluates if the provider type is existed or not. 
        /// </summary>
        /// <param name="providerType">The provider type.</param>
        /// <returns></returns>
        public bool Contains(Type providerType)
        {
            return mCollection.ContainsKey(providerType);
        }
    }
}
