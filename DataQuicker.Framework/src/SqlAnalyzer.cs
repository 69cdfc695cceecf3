#region Using
using System;
using System.Collections;
using System.Text;

#endregion

namespace DataQuicker.Framework
{
    /// <summary>
    /// Builds the SQL statements of the persistent objects: names in brackets, every value as a parameter
    /// @p0, @p1, ... in the order of <see cref="Parameters"/>.
    /// </summary>
    public class SqlAnalyzer : IAnalyzer
    {
        #region Private Members

        // The values of the parameters of the last statement, in order.
        private ArrayList mParameters = new ArrayList();
        #endregion

        #region IAnalyzer Members

        /// <summary>
        /// Generate the query statement with the specifiled conditions, with the associated objects joined.
        /// </summary>
        /// <param name="entity">The persistent map object</param>
        /// <param name="selectFields">The fields to select; with none, the aggregates if any, else all fields.</param>
        /// <param name="distinct">Retrieve distinct record set if true. Otherwise, all rows.</param>
        /// <param name="topRows">Top N rows, all rows when not above 0.</param>
        /// <returns>Statement of sql.</returns>
        public string Select(EntityMapping entity, FieldMapping[] selectFields, bool distinct, int topRows)
        {
            Begin(entity);
            ArrayList columns = new ArrayList();
            if(selectFields != null && selectFields.Length > 0)
            {
                foreach(FieldMapping field in selectFields) columns.Add(Column(field));
            }
            else if(entity.Aggregates.Count == 0)
            {
                columns.AddRange(Columns(entity));
            }
            foreach(FAggregate aggregate in entity.Aggregates)
            {
                columns.Add(aggregate.ToSql() + (Kit.IsEmpty(aggregate.AliasName) ? "" : " AS [" + aggregate.AliasName + "]"));
            }
            StringBuilder sql = new StringBuilder("SELECT ");
            if(distinct) sql.Append("DISTINCT ");
            if(topRows > 0) sql.Append("TOP " + topRows + " ");
            sql.Append(Join(", ", columns));
            sql.Append(" FROM ").Append(From(entity));
            return sql.Append(Where(entity)).ToString();
        }

        /// <summary>
        /// Generates the update statement: every field but the key, and the key of each associated object.
        /// </summary>
        /// <param name="entity">The persistent map object</param>
        /// <returns>Statement of sql.</returns>
        public string Update(TableMapping entity)
        {
            Begin(entity);
            FieldMapping key = GetPrimaryKey(entity);
            ArrayList sets = new ArrayList();
            foreach(FieldMapping field in entity.Fields)
            {
                if(field != key) sets.Add("[" + field.mEntry.ColumnName + "]=" + Parameter(field.Value));
            }
            foreach(EntityMapping association in entity.Associations)
            {
                sets.Add("[" + association.Association.ForeignKeyFieldName + "]=" + Parameter(GetPrimaryKey(association).Value));
            }
            return "UPDATE [" + entity.Entry.MappingName + "] SET " + Join(", ", sets)
                + " WHERE " + key.QualifiedName + "=" + Parameter(key.Value);
        }

        /// <summary>
        /// Generates the delete statement.
        /// </summary>
        /// <param name="entity">The persistent map object</param>
        /// <returns>Statement of sql.</returns>
        public string Delete(TableMapping entity)
        {
            Begin(entity);
            FieldMapping key = GetPrimaryKey(entity);
            return "DELETE FROM [" + entity.Entry.MappingName + "] WHERE " + key.QualifiedName + "=" + Parameter(key.Value);
        }

        /// <summary>
        /// Generates the delete-by-query statement: deletes the rows that a select with the same conditions finds.
        /// </summary>
        /// <param name="entity">The persistent map object</param>
        /// <returns>Statement of sql.</returns>
        public string DeleteByQuery(TableMapping entity)
        {
            Begin(entity);
            FieldMapping key = GetPrimaryKey(entity);
            return "DELETE FROM [" + entity.Entry.MappingName + "] WHERE " + key.QualifiedName + " IN (SELECT "
                + key.QualifiedName + " FROM " + From(entity) + Where(entity) + ")";
        }

        /// <summary>
        /// Generated the insert statement: the fields that hold a value, but a database-generated key, and the
        /// key of each associated object.
        /// </summary>
        /// <param name="entity">The persistent map object</param>
        /// <returns>Statement of sql.</returns>
        public string Insert(TableMapping entity)
        {
            Begin(entity);
            ArrayList columns = new ArrayList(), values = new ArrayList();
            foreach(FieldMapping field in entity.Fields)
            {
                if(field.IsNull || (field.mEntry.PrimaryKey != null && field.mEntry.PrimaryKey.Type == PKType.DBGen)) continue;
                columns.Add("[" + field.mEntry.ColumnName + "]");
                values.Add(Parameter(field.Value));
            }
            foreach(EntityMapping association in entity.Associations)
            {
                columns.Add("[" + association.Association.ForeignKeyFieldName + "]");
                values.Add(Parameter(GetPrimaryKey(association).Value));
            }
            return "INSERT INTO [" + entity.Entry.MappingName + "] (" + Join(", ", columns)
                + ") VALUES (" + Join(", ", values) + ")";
        }

        /// <summary>
        /// Generates the load-by-primary-key statement.
        /// </summary>
        /// <param name="entity">The persistent map object</param>
        /// <returns>Statement of sql.</returns>
        public string LoadObjectByPrimaryKey(EntityMapping entity)
        {
            Begin(entity);
            FieldMapping key = GetPrimaryKey(entity);
            return Load(entity) + " WHERE " + key.QualifiedName + "=" + Parameter(key.Value);
        }

        /// <summary>
        /// Generates the load-by-unique-key statement: the fields that hold a value identify the row.
        /// </summary>
        /// <param name="entity">The persistent map object</param>
        /// <returns>Statement of sql.</returns>
        public string LoadObjectByUniqueKey(EntityMapping entity)
        {
            Begin(entity);
            ArrayList conditions = new ArrayList();
            foreach(FieldMapping field in entity.Fields)
            {
                if(!field.IsNull) conditions.Add(field.QualifiedName + "=" + Parameter(field.Value));
            }
            return Load(entity) + (conditions.Count == 0 ? "" : " WHERE " + Join(" AND ", conditions));
        }
        #endregion

        #region Internal Members

        /// <summary>
        /// Retrieves the values of the parameters of the last statement, in order.
        /// </summary>
        internal ArrayList Parameters
        {
            get { return mParameters; }
        }

        /// <summary>
        /// Retrieves the name of the result column of a field.
        /// </summary>
        internal static string ColumnAlias(FieldMapping field)
        {
            return field.mEntry.AliasName;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Starts a statement: checks the object and clears the parameters.
        /// </summary>
        private void Begin(EntityMapping entity)
        {
            Check.VerifyNotNull(entity);
            entity.CheckDisposed();
            mParameters.Clear();
        }

        /// <summary>
        /// Adds a parameter and returns its name.
        /// </summary>
        private string Parameter(object value)
        {
            mParameters.Add(value);
            return "@p" + (mParameters.Count - 1);
        }

        /// <summary>
        /// Joins the SQL pieces of a list with a separator.
        /// </summary>
        private static string Join(string separator, ArrayList pieces)
        {
            return string.Join(separator, (string[])pieces.ToArray(typeof(string)));
        }

        /// <summary>
        /// Retrieves the primary key field, throwing when there is none.
        /// </summary>
        private static FieldMapping GetPrimaryKey(EntityMapping entity)
        {
            FieldMapping key = entity.PrimaryKey;
            if(key == null) throw new DQException("10055", entity.GetType().Name);
            return key;
        }

        /// <summary>
        /// Writes a selected field: [Table].[Column] AS Alias.
        /// </summary>
        private static string Column(FieldMapping field)
        {
            return field.QualifiedName + " AS " + ColumnAlias(field);
        }

        /// <summary>
        /// Writes every field of an object, then the foreign key column of each association.
        /// </summary>
        private static ArrayList Columns(EntityMapping entity)
        {
            ArrayList columns = new ArrayList();
            foreach(FieldMapping field in entity.Fields) columns.Add(Column(field));
            foreach(EntityMapping association in entity.Associations)
            {
                string foreignKey = association.Association.ForeignKeyFieldName;
                columns.Add("[" + entity.Entry.MappingName + "].[" + foreignKey + "] AS " + foreignKey);
            }
            return columns;
        }

        /// <summary>
        /// Writes the select of one row of an object, without joins.
        /// </summary>
        private static string Load(EntityMapping entity)
        {
            return "SELECT " + Join(", ", Columns(entity)) + " FROM [" + entity.Entry.MappingName + "]";
        }

        /// <summary>
        /// Writes the FROM clause: the table, joined with the table of every associated object by its join type.
        /// Joins after the first are nested in brackets, as Jet requires.
        /// </summary>
        private static string From(EntityMapping entity)
        {
            string from = "[" + entity.Entry.MappingName + "]";
            int joins = 0;
            ArrayList pending = new ArrayList(entity.Associations);
            for(int i = 0; i < pending.Count; i++)
            {
                EntityMapping association = (EntityMapping)pending[i];
                AssociationEntry entry = association.Association;
                from = (joins++ > 0 ? "(" + from + ")" : from) + ValueOf(entry.Joint) + "[" + association.Entry.MappingName + "] ON ["
                    + association.mParent.Entry.MappingName + "].[" + entry.ForeignKeyFieldName + "]="
                    + GetPrimaryKey(association).QualifiedName;
                pending.AddRange(association.Associations);
            }
            return from;
        }

        /// <summary>
        /// Writes the WHERE clause: the conditions of the fields, then the query of each object.
        /// </summary>
        private string Where(EntityMapping entity)
        {
            StringBuilder where = new StringBuilder();
            Append(where, entity.mConditions.Items);
            ArrayList pending = new ArrayList();
            pending.Add(entity);
            for(int i = 0; i < pending.Count; i++)
            {
                EntityMapping current = (EntityMapping)pending[i];
                if(current.QueryCondition != null) Append(where, new object[]{current.QueryCondition});
                pending.AddRange(current.Associations);
            }
            return where.Length == 0 ? "" : " WHERE " + where.ToString();
        }

        /// <summary>
        /// Appends conditions and queries, each joined to what comes before it by its connector.
        /// </summary>
        private void Append(StringBuilder where, ICollection items)
        {
            foreach(object item in items)
            {
                Query query = item as Query;
                string text;
                SqlConnector connector;
                if(query != null)
                {
                    StringBuilder group = new StringBuilder();
                    Append(group, query.Items);
                    if(group.Length == 0) continue;
                    text = "(" + group.ToString() + ")";
                    connector = query.Connector;
                }
                else
                {
                    Condition condition = (Condition)item;
                    text = Condition(condition);
                    connector = condition.Connector;
                }
                if(where.Length > 0) where.Append(ValueOf(connector));
                where.Append(text);
            }
        }

        /// <summary>
        /// Writes one condition with its values as parameters.
        /// </summary>
        private string Condition(Condition condition)
        {
            string text = condition.Field.QualifiedName + ValueOf(condition.Operator);
            if(condition.Operator != SqlOperator.In) return text + Parameter(condition.Values[0]);
            ArrayList names = new ArrayList();
            foreach(object value in condition.Values) names.Add(Parameter(value));
            return text + "(" + Join(", ", names) + ")";
        }

        /// <summary>
        /// Retrieves the SQL text of an enum member from its <see cref="ValueAttribute"/>.
        /// </summary>
        private static string ValueOf(Enum member)
        {
            return ((ValueAttribute)Attribute.GetCustomAttribute(
                member.GetType().GetField(member.ToString()), typeof(ValueAttribute))).Value;
        }
        #endregion
    }
}
