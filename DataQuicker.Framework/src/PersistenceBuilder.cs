#region Using
using System;
using System.Collections;
using System.Reflection;

#endregion

namespace DataQuicker.Framework
{
    /// <summary>
    /// Creates the persistent objects: reads the mapping attributes of each type once, sets up the fields and
    /// the associated objects, and loads an object by its key.
    /// </summary>
    public sealed class PersistenceBuilder
    {
        #region Private Members

        // The single instance.
        private static PersistenceBuilder mInstance = new PersistenceBuilder();

        // The mappings read so far, by type.
        private Hashtable mEntries = Hashtable.Synchronized(new Hashtable());

        // Prohibited to create instance.
        private PersistenceBuilder(){}
        #endregion

        #region Public Members

        /// <summary>
        /// Retrieves the single instance.
        /// </summary>
        public static PersistenceBuilder Instance
        {
            get { return mInstance; }
        }

        /// <summary>
        /// Creates an empty persistent object.
        /// </summary>
        /// <param name="type">The type of the persistent object.</param>
        /// <returns>The object.</returns>
        public EntityMapping CreateInstance(Type type)
        {
            EntityMapping entity = Activator.CreateInstance(type) as EntityMapping;
            if(entity == null) throw new DQException("10057", type.FullName);
            Build(entity);
            return entity;
        }

        /// <summary>
        /// Creates a persistent object and loads it by its primary key, with its explicit associations,
        /// through the provider named by its <see cref="ProviderAttribute"/>.
        /// </summary>
        /// <param name="type">The type of the persistent object.</param>
        /// <param name="key">The value of the primary key.</param>
        /// <returns>The object; <see cref="EntityMapping.Exist"/> tells if the row was found.</returns>
        public EntityMapping CreateInstance(Type type, params object[] key)
        {
            EntityMapping entity = CreateInstance(type);
            if(entity.PrimaryKey == null) throw new DQException("10055", type.FullName);
            entity.PrimaryKey.Load(key == null || key.Length == 0 ? null : key[0]);
            Provider provider = (entity.Entry.ProviderName == null) ? null : ProviderBroker.CreateProvider(entity.Entry.ProviderName);
            if(provider == null) throw new DQException("10054", entity.Entry.ProviderName);
            provider.Retrieve(entity);
            return entity;
        }
        #endregion

        #region Internal Members

        /// <summary>
        /// Sets up the fields and the associated objects that the object's field initializers created.
        /// </summary>
        /// <param name="entity">The persistent object.</param>
        internal void Build(EntityMapping entity)
        {
            EntityEntry entry = GetEntry(entity.GetType());
            entity.mFields = new FieldMapping[entry.Fields.Count];
            for(int i = 0; i < entity.mFields.Length; i++)
            {
                FieldEntry fieldEntry = (FieldEntry)entry.Fields[i];
                FieldMapping field = (FieldMapping)fieldEntry.Property.GetValue(entity, null);
                field.mEntity = entity;
                field.mEntry = fieldEntry;
                entity.mFields[i] = field;
            }
            entity.mAssociations = new EntityMapping[entry.Associations.Count];
            for(int i = 0; i < entity.mAssociations.Length; i++)
            {
                PropertyInfo property = (PropertyInfo)entry.Associations[i];
                EntityMapping association = (EntityMapping)property.GetValue(entity, null);
                Build(association);
                AssociationAttribute attribute = (AssociationAttribute)property.GetCustomAttributes(typeof(AssociationAttribute), true)[0];
                association.SetAssociation(entity, attribute.Association);
                entity.mAssociations[i] = association;
            }
            entity.mEntry = entry;
        }

        /// <summary>
        /// Retrieves the mapping of a type, reading its attributes the first time.
        /// </summary>
        /// <param name="type">The type of the persistent object.</param>
        /// <returns>The mapping.</returns>
        internal EntityEntry GetEntry(Type type)
        {
            EntityEntry entry = mEntries[type] as EntityEntry;
            if(entry != null) return entry;

            EntityAttribute entity = Attribute.GetCustomAttribute(type, typeof(EntityAttribute)) as EntityAttribute;
            if(entity == null) throw new DQException("10057", type.FullName);
            ProviderAttribute provider = Attribute.GetCustomAttribute(type, typeof(ProviderAttribute)) as ProviderAttribute;
            entry = new EntityEntry(entity.MappingName, provider == null ? null : provider.Name);

            foreach(PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                FieldAttribute field = Attribute.GetCustomAttribute(property, typeof(FieldAttribute)) as FieldAttribute;
                if(field != null)
                {
                    PrimaryKeyAttribute key = Attribute.GetCustomAttribute(property, typeof(PrimaryKeyAttribute)) as PrimaryKeyAttribute;
                    AliasAttribute alias = Attribute.GetCustomAttribute(property, typeof(AliasAttribute)) as AliasAttribute;
                    if(key != null) entry.PrimaryKeyIndex = entry.Fields.Count;
                    entry.Fields.Add(new FieldEntry(entry, property, field.FieldMappingName,
                        alias == null ? property.Name : alias.AliasName, key,
                        (ValidateAttribute[])property.GetCustomAttributes(typeof(ValidateAttribute), true)));
                }
                else if(Attribute.IsDefined(property, typeof(AssociationAttribute)))
                {
                    entry.Associations.Add(property);
                }
            }
            mEntries[type] = entry;
            return entry;
        }
        #endregion
    }

    /// <summary>
    /// The mapping of a persistent type: table or view, provider, fields and associations.
    /// </summary>
    internal class EntityEntry
    {
        internal string MappingName;
        internal string ProviderName;
        internal ArrayList Fields = new ArrayList();
        internal ArrayList Associations = new ArrayList();
        internal int PrimaryKeyIndex = -1;

        internal EntityEntry(string mappingName, string providerName)
        {
            MappingName = mappingName;
            ProviderName = providerName;
        }
    }

    /// <summary>
    /// The mapping of a persistence field: column, alias, key policy and checks.
    /// </summary>
    internal class FieldEntry
    {
        internal EntityEntry Entity;
        internal PropertyInfo Property;
        internal string ColumnName;
        internal string AliasName;
        internal PrimaryKeyAttribute PrimaryKey;
        internal ValidateAttribute[] Validators;

        internal FieldEntry(EntityEntry entity, PropertyInfo property, string columnName, string aliasName,
            PrimaryKeyAttribute primaryKey, ValidateAttribute[] validators)
        {
            Entity = entity;
            Property = property;
            ColumnName = columnName;
            AliasName = aliasName;
            PrimaryKey = primaryKey;
            Validators = validators;
        }

        /// <summary>
        /// Checks a value against the Validate attributes and, where the provider's database schema is loaded,
        /// against the length of the column; throws <see cref="DQException"/> on failure.
        /// </summary>
        internal void Validate(FieldMapping field, object value)
        {
            foreach(ValidateAttribute validator in Validators)
            {
                if(!validator.IsValid(value)) throw new DQException("10051", Property.Name);
            }
            DbSchema schema = (value is string) ? Provider.DbSchemas.Find(Entity.ProviderName) : null;
            if(schema != null)
            {
                int length = schema.GetColumnLength(Entity.MappingName, ColumnName);
                if(length > 0 && ((string)value).Length > length)
                {
                    throw new DQException("10052", Property.Name, length.ToString());
                }
            }
        }
    }
}
