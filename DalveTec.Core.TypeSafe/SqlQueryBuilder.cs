/*
 * Builds one SQL statement over the entity class T, whose table is named after the class. Each call
 * hands its expression to the builder's DecisionMaker and fills a Domain content; values become
 * parameters in the order of the calls. ToString writes the SQL of the contents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using DalveTec.Core.Extensions;
using DalveTec.Core.TypeSafe.Domain;

namespace DalveTec.Core.TypeSafe
{
    /// <summary>
    /// Every fluent method returns the same instance, so one builder collects one statement. Join
    /// adds to a list, but a later Select, Where, OrderBy, Insert or Update replaces what the
    /// earlier call of that kind stored.
    /// </summary>
    public class SqlQueryBuilder<T>
    {
        readonly DecisionMaker decisionMaker;
        /// <summary>
        /// Aliases come from here. The tests show t0 for the entity table, which the constructor
        /// requests, and t1 for the first joined table.
        /// </summary>
        readonly TableInfoList tableInfoList = new TableInfoList();
        readonly SelectContent selectContent = new SelectContent();
        readonly List<JoinContent> joinContents = new List<JoinContent>();
        readonly WhereContent whereContent = new WhereContent();
        readonly SearchContent searchContent = new SearchContent();
        OrderByContent orderByContent;
        InsertContent insertContent;
        UpdateContent updateContent;
        /// <summary>
        /// Holds the SQL texts of the values of the last Insert or Update, index for index with
        /// that call's Fields.
        /// </summary>
        List<string> fieldValues;
        /// <summary>
        /// Stays Select unless Insert or Update is called, and the later of those two calls decides
        /// the statement.
        /// </summary>
        QueryTypes queryType = QueryTypes.Select;

        public SqlQueryBuilder(DatabaseTypes databaseType = DatabaseTypes.Sql)
        {
            decisionMaker = new DecisionMaker(databaseType);
            selectContent.TableName = typeof(T).Name;
            selectContent.TableAlias = tableInfoList.GetTableAlias(selectContent.TableName);
        }

        /// <summary>
        /// The parameters of the query: name to value
        /// </summary>
        public IDictionary<string, object> Parameters
        {
            get { return decisionMaker.Parameters; }
        }

        public SqlQueryBuilder<T> Select(Expression<Func<T, object>> fields)
        {
            selectContent.QueryStrings = Fields(fields);
            return this;
        }

        public SqlQueryBuilder<T> Count()
        {
            selectContent.IsUsingCountAggregateFunction = true;
            return this;
        }

        public SqlQueryBuilder<T> Join<TJoin>(Expression<Func<T, TJoin, bool>> on, JoinTypes joinType = JoinTypes.Inner, JoinDirections joinDirection = JoinDirections.Left)
        {
            var joinContent = new JoinContent
            {
                LeftTableName = typeof(T).Name,
                RightTableName = typeof(TJoin).Name,
                JoinType = joinType,
                JoinDirection = joinDirection
            };
            // The returned alias is discarded. The call registers the joined table with
            // tableInfoList when Join runs, so aliases follow join order.
            tableInfoList.GetTableAlias(joinContent.RightTableName);
            joinContent.QueryStrings = Handle(on);
            joinContents.Add(joinContent);
            return this;
        }

        public SqlQueryBuilder<T> Where(Expression<Func<T, bool>> predicate)
        {
            // Overwrites any earlier Where; conditions from separate calls are not combined.
            whereContent.QueryStrings = Handle(predicate);
            return this;
        }

        public SqlQueryBuilder<T> OrderBy(Expression<Func<T, object>> field, OrderByDirections direction = OrderByDirections.Asc)
        {
            // Field names are turned into alias-qualified text right away and joined by commas;
            // only the last OrderBy is kept.
            orderByContent = new OrderByContent { Content = Write(Fields(field), true, ", "), Direction = direction };
            return this;
        }

        public SqlQueryBuilder<T> Page(int skip, int take)
        {
            searchContent.Skip = skip;
            searchContent.Take = take;
            // Skip and take become parameters now, so their numbers follow those of earlier calls.
            // ToString writes OFFSET only when this list is non-empty and reads it by position,
            // with skip first.
            searchContent.QueryStrings = new List<IQueryString>
            {
                new MyQueryString { Text = decisionMaker.rightHandsideValueCorrelation(skip), Type = QueryStringTypes.Value },
                new MyQueryString { Text = decisionMaker.rightHandsideValueCorrelation(take), Type = QueryStringTypes.Value }
            };
            return this;
        }

        public SqlQueryBuilder<T> Insert(T entity, bool isReturningScopeIdentity = false, IncludeExclude includeExclude = IncludeExclude.Exclude, Expression<Func<T, object>> fields = null)
        {
            queryType = QueryTypes.Insert;
            insertContent = new InsertContent
            {
                TableName = typeof(T).Name,
                IsReturningScopeIdentity = isReturningScopeIdentity,
                Fields = EntityFields(entity, includeExclude, fields)
            };
            return this;
        }

        public SqlQueryBuilder<T> Update(T entity, IncludeExclude includeExclude = IncludeExclude.Exclude, Expression<Func<T, object>> fields = null)
        {
            queryType = QueryTypes.Update;
            updateContent = new UpdateContent { TableName = typeof(T).Name, Fields = EntityFields(entity, includeExclude, fields) };
            return this;
        }

        public SqlQueryBuilder<T> ChangeTableName(string tableName, string newTableName)
        {
            tableInfoList.ChangeTableName(tableName, newTableName);
            return this;
        }

        public override string ToString()
        {
            // Insert and Update return early, so joins, ORDER BY and paging are ignored for them,
            // and the INSERT also ignores Where.
            if (queryType == QueryTypes.Insert)
                return String.Format("INSERT INTO {0} ({1}) VALUES ({2}){3}",
                    tableInfoList.correctTableName(insertContent.TableName),
                    String.Join(", ", insertContent.Fields.Select(p => p.Name)),
                    String.Join(", ", fieldValues),
                    insertContent.IsReturningScopeIdentity ? "; SELECT SCOPE_IDENTITY()" : "");

            // UPDATE writes the table without an alias, so its WHERE is written unqualified, as in
            // UPDATE Customer SET Name = @p0 WHERE Id = @p1.
            if (queryType == QueryTypes.Update)
                return String.Format("UPDATE {0} SET {1}{2}",
                    tableInfoList.correctTableName(updateContent.TableName),
                    String.Join(", ", updateContent.Fields.Select((p, i) => p.Name + " = " + fieldValues[i])),
                    WhereText(false));

            var sql = new StringBuilder("SELECT ");
            // COUNT(*) takes the place of any Select list; without either, the list is *.
            if (selectContent.IsUsingCountAggregateFunction)
                sql.Append("COUNT(*)");
            else
                sql.Append(selectContent.QueryStrings.Count == 0 ? "*" : Write(selectContent.QueryStrings, true, ", "));
            sql.AppendFormat(" FROM {0} {1}", tableInfoList.correctTableName(selectContent.TableName), selectContent.TableAlias);
            foreach (var joinContent in joinContents)
            {
                // An Inner join prints INNER whatever the direction; only an Outer join looks at
                // JoinDirection to choose LEFT OUTER or RIGHT OUTER.
                sql.AppendFormat(" {0} JOIN {1} {2} ON {3}",
                    joinContent.JoinType == JoinTypes.Inner ? "INNER" : joinContent.JoinDirection == JoinDirections.Left ? "LEFT OUTER" : "RIGHT OUTER",
                    tableInfoList.correctTableName(joinContent.RightTableName),
                    tableInfoList.GetTableAlias(joinContent.RightTableName),
                    Write(joinContent.QueryStrings, true, ""));
            }
            sql.Append(WhereText(true));
            if (orderByContent != null)
                sql.AppendFormat(" ORDER BY {0} {1}", orderByContent.Content, orderByContent.Direction.ToString().ToUpper());
            if (searchContent.QueryStrings.Count > 0)
                sql.AppendFormat(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY", searchContent.QueryStrings[0].Text, searchContent.QueryStrings[1].Text);
            return sql.ToString();
        }

        List<IQueryString> Handle(Expression expression)
        {
            // The static DecisionMaker.Instance is pointed at this builder's DecisionMaker before
            // every walk, so that shared slot names the builder whose expression is being handled.
            DecisionMaker.Instance = decisionMaker;
            var queryStrings = new List<IQueryString>();
            decisionMaker.NodeTypeHandle(queryStrings, expression);
            return queryStrings;
        }

        List<IQueryString> Fields(Expression<Func<T, object>> fields)
        {
            // Walks the body rather than the lambda and keeps only Field entries; for x => new {
            // x.Id, x.Name } that gives Id and Name.
            return Handle(fields.Body).Where(p => p.Type == QueryStringTypes.Field).ToList();
        }

        List<PropertyDTO> EntityFields(T entity, IncludeExclude includeExclude, Expression<Func<T, object>> fields)
        {
            var names = fields == null ? null : Fields(fields).Select(p => p.Text).ToList();
            // A property is kept only if it is primitive and, when a selector is given, its
            // presence in the selector equals Include. Example: Exclude with { Id } drops Id (true
            // == false fails) and keeps Name (false == false). With no selector, every primitive
            // property is kept.
            var result = entity.Properties()
                .Where(p => p.IsPrimitive && (names == null || names.Contains(p.Name) == (includeExclude == IncludeExclude.Include)))
                .Select(p => p.CorrectForDatabase())
                .ToList();
            // Each value becomes its SQL text here, so Insert and Update number their parameters
            // when called. In the tests a null value such as ParentId prints as NULL and takes no
            // number.
            fieldValues = result.Select(p => decisionMaker.rightHandsideValueCorrelation(p.Value)).ToList();
            return result;
        }

        string WhereText(bool withAlias)
        {
            return whereContent.QueryStrings.Count == 0 ? "" : " WHERE " + Write(whereContent.QueryStrings, withAlias, "");
        }

        /// <summary>
        /// Only Field entries get the alias prefix, and only when withAlias is true; WHERE and ON
        /// pass an empty separator because their operator pieces carry spaces.
        /// </summary>
        string Write(IEnumerable<IQueryString> queryStrings, bool withAlias, string separator)
        {
            return String.Join(separator, queryStrings.Select(p => withAlias && p.Type == QueryStringTypes.Field
                ? tableInfoList.GetTableAlias(p.TableName) + "." + p.Text
                : p.Text));
        }
    }
}
