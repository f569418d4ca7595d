/*
 * The fragment the handlers append: a piece of SQL text with its kind and, for fields, a table.
 */
using System;
using System.Linq.Expressions;

namespace DalveTec.Core.TypeSafe.Domain
{
    class MyQueryString : IQueryString
    {
        public MyQueryString()
        {
            Type = QueryStringTypes.Text;
        }

        /// <summary>
        /// Type is not set here, so it stays Field, the enum's zero, not Text.
        /// </summary>
        public MyQueryString(String text)
        {
            Text = text;
        }

        public string TableName { get; set; }
        public string TableAlias { get; set; }
        public string Text { get; set; }
        public QueryStringTypes Type { get; set; }
    }
}
