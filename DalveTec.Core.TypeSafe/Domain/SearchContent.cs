/*
 * Holds a search's query fragments, the rows to skip and take, and a table alias.
 */
using System;
using System.Collections.Generic;

namespace DalveTec.Core.TypeSafe.Domain
{
    class SearchContent
    {
        public SearchContent() {
            QueryStrings = new List<IQueryString>();
        }

        public List<IQueryString> QueryStrings { get; set; }
        public int Skip { get; set; }
        public int Take { get; set; }
        public String TableAlias { get; set; }
    }
}
