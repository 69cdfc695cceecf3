#region Using
using System;

#endregion

namespace DataQuicker.Framework
{
    /// <summary>
    /// A mapping file definition of the instance level attribute to tag a property as a persistence field 
    /// and association the database column name.
    /// </summary>
    [Serializable, AttributeUsage(AttributeTargets.Property)]
    public sealed class FieldAttribute : Attribute
    {
        /// <summary>
        /// Starts empty so the property never returns null when read before construction finishes.
        /// </summary>
        private string mFieldMappingName = String.Empty;
        
        /// <summary>
        /// Returns the mapping name of this persistence property which refers to field name of table/view.
        /// </summary>
        public string FieldMappingName
        {
            get { return mFieldMappingName; }
        }

        /// <summary>
        /// Constructs with mapping name.
        /// </summary>
        /// <param name="fieldMappingName">The column name that this persistent property refers to.Mustn't be null.</param>
        public FieldAttribute(string fieldMappingName)
        {
            // A null name is stored as is, replacing the empty default; callers must pass a column
            // name.
            mFieldMappingName = fieldMappingName;
        }
    }
}
