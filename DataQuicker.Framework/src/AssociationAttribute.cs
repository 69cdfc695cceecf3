#region Using
using System;

#endregion

namespace DataQuicker.Framework
{
    /// <summary>
    /// A mapping file definition attribute for association with other persistent objects.
    /// </summary>
    [Serializable, AttributeUsage(AttributeTargets.Property)]
    public sealed class AssociationAttribute : Attribute
    {
        #region Private Members

        // The foreign key field name in the persistent object to be tagged which refer to the primary key field
        // name in other persistent object. 
        private string mForeignKeyFieldName;

        // The SQL join type clause with other persistent object.
        private JointType mJoint;

        // The flag indicates if this association relationship should be loaded when load object if "Load By Key" is firing.
        private bool mIsExplicit;
        #endregion

        #region Public Properties

        /// <summary>
        /// Retrieves the foreign key field name.
        /// </summary>
        public string ForeignKeyFieldName
        {
            get { return mForeignKeyFieldName; }
        }

        /// <summary>
        /// Retrieves the join type of SQL statement clause.
        /// </summary>
        public JointType Joint
        {
            get { return mJoint; }
        }

        /// <summary>
        /// Retrieves the flag indicates if this association relationship should be loaded when load object 
        /// if "Load By Key" is firing.
        /// </summary>
        public bool IsExplicit
        {
            get { return mIsExplicit; }
        }

        /// <summary>
        /// Retrieves the association entry.
        /// </summary>
        public AssociationEntry Association
        {
            get 
            { 
                // A new entry is built on each read, so changing the join type on the returned
                // entry never alters the attribute.
                return new AssociationEntry(mForeignKeyFieldName, mIsExplicit, mJoint); 
            }
        }
        #endregion
       
        /// <summary>
        /// Initializes the association attribute with foreignkey field name, join type is default join type 
        /// which is inner join(INNER JOIN) and isExplicit is true by default.. 
        /// </summary>
        /// <param name="foreignKeyFieldName">The foreign key field name in the persistent object to be tagged which 
        /// refer to the primary key field name in other persistent object. </param>
        public AssociationAttribute(string foreignKeyFieldName):
            this(foreignKeyFieldName, true, JointType.Inner){}

        /// <summary>
        /// Initializes the association attribute with foreignkey field name and isExplicit, join type is default 
        /// join type which is inner join(INNER JOIN) by default.. 
        /// </summary>
        /// <param name="foreignKeyFieldName">The foreign key field name in the persistent object to be tagged which 
        /// refer to the primary key field name in other persistent object. </param>
        /// <param name="isExplicit">If the <see cref="IsExplicit" /> is true, this association relationship will loaded 
        /// immediately after load object by key, otherwise it doesn't. </param>
        public AssociationAttribute(string foreignKeyFieldName, bool isExplicit):
            this(foreignKeyFieldName, isExplicit, JointType.Inner){}

        /// <summary>
        /// Initializes the association attribute with foreignkey field name, isExplicit and join type. 
        /// </summary>
        /// <param name="foreignKeyFieldName">The foreign key field name in the persistent object to be tagged which 
        /// refer to the primary key field name in other persistent object. </param>
        /// <param name="joint">The join type in associaton.</param>
        /// <param name="isExplicit">If the <see cref="IsExplicit" /> is true, this association relationship will loaded 
        /// immediately after load object by key, otherwise it doesn't. </param>
        public AssociationAttribute(string foreignKeyFieldName, bool isExplicit, JointType joint)
        {
            // This constructor is the single place all overloads end up in, so any new default
            // must be set through the chained arguments.
            mForeignKeyFieldName = foreignKeyFieldName;
            // No check is made on the join type; any JointType value passes through to the entry.
            mJoint = joint;
            // The one-argument and two-argument forms default isExplicit to true, but the form
            // taking a join type defaults it to false, so picking an overload changes loading
            // behaviour.
            mIsExplicit = isExplicit;
        }

        /// <summary>
        /// Initializes the association attirbute with foriegnkey field name and join type.
        /// </summary>
        /// <param name="foreignKeyFieldName">The foreign key field name in the persistent object to be tagged which refer 
        /// to the primary key field name in other persistent object. </param>
        /// <param name="joint">The join type in associaton.</param>
        public AssociationAttribute(string foreignKeyFieldName, JointType joint):
            this(foreignKeyFieldName, false, joint)
        {}
    }
}
