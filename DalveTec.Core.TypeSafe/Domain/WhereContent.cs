/*
 * Holds the query fragments a WHERE condition is built from, starting empty.
 */
using System.Collections.Generic;

namespace DalveTec.Core.TypeSafe.Domain
{
    class WhereContent
    {
        public WhereContent()
        {
            QueryStrings = new List<IQueryString>();
        }

        public List<IQueryString> QueryStrings { get; set; }
    }
}
