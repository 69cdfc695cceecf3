#region Using
using System;

#endregion

namespace DataQuicker.Framework
{
    /// <summary>
    /// A mapping file definition of the instance level attribute to mark a class as a Entity and asssoicate the class 
    /// name with table name or view name in database.
    /// </summary>
    [Serializable, AttributeUsage(AttributeTargets.Class)]
    public sealed class EntityAttribute : Attribute
    {
        /// <summary>
        /// Starts empty so the property never returns null when read before construction finishes.
        /// </summary>
        private string mMappingName = String.Empty;
        
        /// <summary>
        /// Returns the mapping name of the persistent object which refers to table name or view name in database.
        /// </summary>
        public string MappingName
        {
            get{ return mMappingName; }
        }

        /// <summary>
        /// Constructs instance with mapping name.
        /// </summary>
        /// <param name="name">The table name or view name that this persistent object refers to. 
        /// Mustn't be null.</param>
        public EntityAttribute(string name)
        {
            // A null name is stored as is, replacing the empty default; callers must pass a table
            // or view name.
            mMappingName = name;
        }
    }
}
