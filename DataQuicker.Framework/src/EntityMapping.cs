#region Using
using System;
using System.Collections;

#endregion

namespace DataQuicker.Framework
{
    /// <summary>
    /// The base class of the persistent objects: a row of a table or view, with the conditions, query and
    /// aggregates of a select on it, and the objects associated with it.
    /// </summary>
    [Serializable]
    public abstract class EntityMapping : IDisposable
    {
        #region Private Members

        // True when the row exists in the database (loaded or inserted).
        private bool mExist;

        // True after Dispose.
        private bool mDisposed;

        // The entry that joins this object into the object that holds it, null for a root object.
        private AssociationEntry mAssociation;

        // The query set by the caller.
        private Query mQueryCondition;

        // The aggregates selected with the fields.
        private ArrayList mAggregates = new ArrayList();

        // The conditions set on the fields of this object and of its associated objects.
        internal Query mConditions = new Query();

        // The object that holds this one as an association.
        internal EntityMapping mParent;

        // The mapping of the type, the fields and the associated objects, set by PersistenceBuilder.
        internal EntityEntry mEntry;
        internal FieldMapping[] mFields;
        internal EntityMapping[] mAssociations;
        #endregion

        #region Public Members

        /// <summary>
        /// Evaluates if the row exists in the database: true after a load that found it or an insert.
        /// </summary>
        public bool Exist
        {
            get { return mExist; }
        }

        /// <summary>
        /// Retrieves the association entry that joins this object into the object that holds it.
        /// </summary>
        public AssociationEntry Association
        {
            get { return mAssociation; }
        }

        /// <summary>
        /// Retrieves or sets the query that is added to the conditions of a select.
        /// </summary>
        public Query QueryCondition
        {
            get { return mQueryCondition; }
            set
            {
                CheckDisposed();
                mQueryCondition = value;
            }
        }

        /// <summary>
        /// Adds an aggregate to the columns of a select.
        /// </summary>
        /// <param name="aggregate">The aggregate.</param>
        public void Aggregate(FAggregate aggregate)
        {
            CheckDisposed();
            Check.VerifyNotNull(aggregate);
            mAggregates.Add(aggregate);
        }

        /// <summary>
        /// Clears the conditions, the query and the aggregates, of this object and of its associated objects.
        /// </summary>
        public virtual void Reset()
        {
            CheckDisposed();
            mConditions = new Query();
            mQueryCondition = null;
            mAggregates.Clear();
            foreach(EntityMapping association in Associations)
            {
                association.Reset();
            }
        }

        /// <summary>
        /// Takes over the values and the existence of another object of the same type, with its associated
        /// objects; this object stays in place.
        /// </summary>
        /// <param name="entity">The object to copy from.</param>
        public void Replace(EntityMapping entity)
        {
            if(entity == this || entity == null) return;
            FieldMapping[] fields = entity.Fields;
            for(int i = 0; i < fields.Length; i++)
            {
                Fields[i].Replace(fields[i]);
            }
            EntityMapping[] associations = entity.Associations;
            for(int i = 0; i < associations.Length; i++)
            {
                Associations[i].Replace(associations[i]);
            }
            mExist = entity.mExist;
        }

        /// <summary>
        /// Releases the object: any later use throws <see cref="DQException"/>.
        /// </summary>
        public void Dispose()
        {
            mDisposed = true;
            mConditions = new Query();
            mQueryCondition = null;
            mAggregates.Clear();
        }
        #endregion

        #region Internal Members

        /// <summary>
        /// Throws <see cref="DQException"/> when the object has been disposed.
        /// </summary>
        internal void CheckDisposed()
        {
            if(mDisposed) throw new DQException("10050", GetType().Name);
        }

        /// <summary>
        /// Retrieves the mapping of the type, building the object first when it was not created by PersistenceBuilder.
        /// </summary>
        internal EntityEntry Entry
        {
            get
            {
                if(mEntry == null) PersistenceBuilder.Instance.Build(this);
                return mEntry;
            }
        }

        /// <summary>
        /// Retrieves the fields, in the order of their properties.
        /// </summary>
        internal FieldMapping[] Fields
        {
            get { return Entry == null ? null : mFields; }
        }

        /// <summary>
        /// Retrieves the associated objects, in the order of their properties.
        /// </summary>
        internal EntityMapping[] Associations
        {
            get { return Entry == null ? null : mAssociations; }
        }

        /// <summary>
        /// Retrieves the primary key field, null when there is none.
        /// </summary>
        internal FieldMapping PrimaryKey
        {
            get { return Entry.PrimaryKeyIndex < 0 ? null : Fields[Entry.PrimaryKeyIndex]; }
        }

        /// <summary>
        /// Retrieves the object at the top of the associations.
        /// </summary>
        internal EntityMapping Root
        {
            get { return mParent == null ? this : mParent.Root; }
        }

        /// <summary>
        /// Retrieves the aggregates.
        /// </summary>
        internal ArrayList Aggregates
        {
            get { return mAggregates; }
        }

        /// <summary>
        /// Sets the existence flag.
        /// </summary>
        /// <param name="exist">True when the row exists.</param>
        internal void SetExist(bool exist)
        {
            mExist = exist;
        }

        /// <summary>
        /// Sets the association entry that joins this object into the object that holds it.
        /// </summary>
        internal void SetAssociation(EntityMapping parent, AssociationEntry association)
        {
            mParent = parent;
            mAssociation = association;
        }
        #endregion
    }

    /// <summary>
    /// The base class of the persistent objects of tables, which can be inserted, updated and deleted.
    /// </summary>
    [Serializable]
    public abstract class TableMapping : EntityMapping
    {
    }

    /// <summary>
    /// The base class of the persistent objects of views, which are selected and loaded only.
    /// </summary>
    [Serializable]
    public abstract class ViewMapping : EntityMapping
    {
    }
}
