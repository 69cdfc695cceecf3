#region Using
using System;
using System.Globalization;
using System.Collections;

#endregion

namespace DataQuicker.Framework
{
    /// <summary>
    /// A base class to store the DBMS specific SQL reserved words.
    /// </summary>
    [Serializable]
    public abstract class ReservedWords
    {
        #region Private Members

        // The reserved words with specific DBMS.
        private Hashtable mReservedWordsList;

        // The flag implying if this reserved word instance is initialized.
        private bool mInitialized;
        #endregion

        #region Public Properties
        
        /// <summary>
        /// Retreives an array containing the reserved words list.
        /// </summary>
        public abstract string[] ReservedWordsList{ get; }
        #endregion
        
        /// <summary>
        /// Constructs with the reserved words list of the derived class.
        /// </summary>
        protected ReservedWords()
        {
            // Each instance fills its own table from the list of its DBMS subclass.
            if(mInitialized == false)
            {
                // This calls the abstract property from the base constructor, so the derived
                // override runs before its own constructor body.
                mReservedWordsList = new Hashtable(ReservedWordsList.Length, 
                    new CaseInsensitiveHashCodeProvider(CultureInfo.InvariantCulture), 
                    new CaseInsensitiveComparer(CultureInfo.InvariantCulture));
                
                foreach(string reservedWord in ReservedWordsList)
                {
                    // Duplicates that differ only in case are skipped, because the table compares
                    // keys without case.
                    if(!mReservedWordsList.ContainsKey(reservedWord))
                    {
                        mReservedWordsList.Add(reservedWord, true);
                    }
                }
                mInitialized = true;
            }
        }

        #region Public Methods

        /// <summary>
        /// Determines if the this token is the DBMS specific SQL reserved word.
        /// </summary>
        /// <param name="token">The word to evaluate.Mustn't be null.</param>
        /// <returns>True for reserved word. Otherwise, false.</returns>
        public bool IsReservedWord(string token)
        {
            // The lookup ignores case under the invariant culture, so "select" and "SELECT" match
            // alike.
            return mReservedWordsList.ContainsKey(token);
        }
        #endregion
    }
}
