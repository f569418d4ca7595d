/*
 * Holds a SELECT's query fragments, its table name and alias, and a flag named for the COUNT
 * aggregate.
 */
using System;
using System.Collections.Generic;

namespace DalveTec.Core.TypeSafe.Domain
{
    class SelectContent
    {
        public SelectContent()
        {
            QueryStrings = new List<IQueryString>();
        }

        public List<IQueryString> QueryStrings { get; set; }
        public String TableName { get; set; }
        public String TableAlias { get; set; }
        public Boolean IsUsingCountAggregateFunction { get; set; }
    }
}
