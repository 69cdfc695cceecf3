using System;

namespace DataQuicker.Framework
{
    /// <summary>
    /// An interface that defines the sql analyzer for each DBMS. 
    /// </summary>
    public interface IAnalyzer
    {
        #region Public Methods
        
        /// <summary>
        /// Generate the query statement with the specifiled conditions.
        /// </summary>
        /// <param name="entity">The persistent map object</param>
        /// <param name="selectFields">Array of instance of <see cref="FieldMapping"/></param>
        /// <param name="distinct">Retrieve distinct record set if true. Otherwise, all rows.</param>
        /// <param name="topRows">Top N rows.</param>
        /// <returns></returns>
        string Select(EntityMapping entity, FieldMapping[] selectFields, bool distinct, int topRows);

        /// <summary>
        /// Generates the update statement.
        /// </summary>
        /// <param name="entity">The persistent map object</param>
        /// <returns>Statement of sql.</returns>
        string Update(TableMapping entity);

        /// <summary>
        /// Generates the delete statement.
        /// </summary>
        /// <param name="entity">The persistent map object</param>
        /// <returns>Statement of sql.</returns>
        string Delete(TableMapping entity);
        
        /// <summary>
        /// Generates the delete-by-query statement.
        /// </summary>
        /// <param name="entity">The persistent map object</param>
        /// <returns>Statement of sql.</returns>
        string DeleteByQuery(TableMapping entity);
        
        /// <summary>
        /// Generated the insert statement.
        /// </summary>
        /// <param name="entity">The persistent map object</param>
        /// <returns>Statement of sql.</returns>
        string Insert(TableMapping entity);
        
        /// <summary>
        /// Generates the load-by-primary-key statement.
        /// </summary>
        /// <param name="entity">The persistent map object</param>
        /// <returns>Statement of sql.</returns>
        string LoadObjectByPrimaryKey(EntityMapping entity);
        
        /// <summary>
        /// Generates the load-by-unique-key statement.
        /// </summary>
        /// <param name="entity">The persistent map object</param>
        /// <returns>Statement of sql.</returns>
        string LoadObjectByUniqueKey(EntityMapping entity);

        #endregion 
    }
}
