using System;

namespace DataQuicker.Framework
{
    /// <summary>
    /// A enum used to distinguish the types of joint in SQL statement.
    /// </summary>
    [Serializable]
    public enum JointType
    {
        /// <summary>
        /// The SQL statment is like: "inner join...".
        /// </summary>
        [Value(" JOIN ")]Inner,

        /// <summary>
        /// The SQL statement is like: "left join...".
        /// </summary>
        [Value(" LEFT JOIN ")]Left,

        /// <summary>
        /// The SQL statement is like: "right join...".
        /// </summary>
        [Value(" RIGHT JOIN ")]Right
    }

    /// <summary>
    /// The policies of primary key.
    /// </summary>
    public enum PKType
    {
        /// <summary>
        /// No operation.
        /// </summary>
        None,
            
        /// <summary>
        /// Distribution by const type using DQID table with type ID 1.
        /// </summary>
        DQIncrease,
            
        /// <summary>
        /// Global unique identity distribution policy.
        /// </summary>
        Guid,
    }
}
