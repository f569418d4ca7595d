/*
 * Keeps the tables a query uses, each with a short alias and an optional replacement name.
 * GetTableAlias adds a table the first time it is asked for, ChangeTableName records a rename
 * once, and correctTableName returns the name to write, the replacement if set. Lookups match
 * either the original or the replacement name.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;
using DalveTec.Core.Extensions;
using DalveTec.Core.TypeSafe.Domain;
using DalveTec.Core.TypeSafe.Expressions;
using DalveTec.Core.TypeSafe.Nodes;

namespace DalveTec.Core.TypeSafe
{
    class TableInfoList : List<TableInfo>
    {
        public void ChangeTableName(String tableName, String newTableName)
        {
            // An empty name on either side is ignored rather than recorded.
            if (String.IsNullOrEmpty(tableName) || String.IsNullOrEmpty(newTableName))
                return;

            // A table not yet in the list is left alone, so a rename takes effect only after
            // GetTableAlias has added it.
            if (this.Any(p => p.Name == tableName)) {
                var tableInfo = this.FirstOrDefault(p => p.Name == tableName);
                // A table may be renamed only once; a second rename throws, even to the same name.
                if (!String.IsNullOrEmpty(tableInfo.ChangeName)) {
                    throw new SqlQueryBuilderException("'{0}' is already changed to '{1}'", tableName, tableInfo.ChangeName);
                }
                tableInfo.ChangeName = newTableName;
            }
        }

        public string GetTableAlias(String tableName)
        {
            var result = String.Empty;
            if (this.Any(p => p.Name == tableName || p.ChangeName == tableName)) {
                var table = this.FirstOrDefault(p => p.Name == tableName || p.ChangeName == tableName);
                result = table.Alias;
            } else {
                // Aliases follow the list size: the first table gets t0, the second t1.
                result = String.Format("t{0}", Count);
                this.Add(new TableInfo {
                    Name = tableName,
                    ChangeName = null,
                    Alias = result
                });
            }
            return result;
        }

        public string correctTableName(String tableName)
        {
            var result = String.Empty;
            if (this.Any(p => p.Name == tableName || p.ChangeName == tableName)) {
                var table = this.FirstOrDefault(p => p.Name == tableName || p.ChangeName == tableName);
                // The replacement wins when set, so after renaming Customer to Client both names
                // give Client.
                result = string.IsNullOrEmpty(table.ChangeName) ? table.Name : table.ChangeName;
            } else
                throw new SqlQueryBuilderException("'{0}' is not in the list!", tableName);
            return result;
        }
    }
}
