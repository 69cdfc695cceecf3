using System;

namespace DataQuicker.Framework
{
    /// <summary>
    /// An entry in association entry object collection of persisten object.
    /// </summary>
    [Serializable]
    public class AssociationEntry
    {
        // The join expression in SQL statement.
        private string mForeignKeyFieldName;

        // The join type in SQL statement which has the value:"LeftJoin", "InnerJoin", "RightJoin".
        private JointType mJoint;

        // Indicates if a association between persistent objects allows nonmatch or not.
        internal bool mAllowNull;

        // The flag indicates if this association relationship should be loaded when load object if "Load By Key" is firing.
        private bool mIsExplicit;
        
        /// <summary>
        /// Constructs with foreignKeyFieldName.
        /// </summary>
        /// <param name="foreignKeyFieldName">The join expression in SQL statment.</param>
        public AssociationEntry(string foreignKeyFieldName):
            this(foreignKeyFieldName, JointType.Inner){}
        
        /// <summary>
        /// Initializes the association attirbute with foriegnkey field name and join type.
        /// </summary>
        /// <param name="foreignKeyFieldName">The join expression in SQL statment.</param>
        /// <param name="joint">The join type in SQL statement which has the value:"LeftJoin", "InnerJoin", "RightJoin".</param>
        public AssociationEntry(string foreignKeyFieldName, JointType joint):
            this(foreignKeyFieldName, false, joint){}
        
        /// <summary>
        /// Initializes the association attirbute with foriegnkey field name and join type.
        /// </summary>
        /// <param name="foreignKeyFieldName">The join expression in SQL statment.</param>
        /// <param name="joint">The join type in SQL statement.</param>
        /// <param name="isExplicit">
        /// The flag indicates if this association relationship should be loaded when load object if "Load By Key" is firing.
        /// </param>
        public AssociationEntry(string foreignKeyFieldName, bool isExplicit, JointType joint)
        {
            // Both shorter constructors end up here with isExplicit false, unlike the
            // single-argument attribute form which passes true.
            mForeignKeyFieldName = foreignKeyFieldName;
            mJoint = joint;
            // Always starts as false; only code inside the assembly can change it through the
            // internal field.
            mAllowNull = false;
            mIsExplicit = isExplicit;
        }


        /// <summary>
        /// The join expression in SQL statement.
        /// </summary>
        public string ForeignKeyFieldName
        {
            get{ return mForeignKeyFieldName; }
        }

        /// <summary>
        /// The join type in SQL statement.
        /// </summary>
        public JointType Joint
        {
            get{ return mJoint; }
            // Settable so the join can be changed after creation without rebuilding the entry.
            set{ mJoint = value; }
        }

        /// <summary>
        /// Indicates if a association between persistent objects allows nonmatch or not(false for yes).
        /// </summary>
        public bool AllowNull
        {
            get { return mAllowNull; }
        }

        /// <summary>
        /// The flag indicates if this association relationship should be loaded when load object if "Load By Key" is firing.
        /// </summary>
        public bool IsExplicit
        {
            get{ return mIsExplicit; }
        }
    }
}
