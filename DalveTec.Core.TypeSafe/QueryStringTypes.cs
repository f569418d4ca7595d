/*
 * Names the fragment kinds and the fragment shape every handler appends.
 */
using System;

namespace DalveTec.Core.TypeSafe
{
    enum QueryStringTypes
    {
        Field = 0,
        Text,
        Value,
        /// <summary>
        /// RemoveMe marks text an = or &lt;&gt; comparison drops.
        /// </summary>
        RemoveMe
    }

    interface IQueryString
    {
        String Text { get; set; }
        String TableName { get; set; }
        String TableAlias { get; set; }
        QueryStringTypes Type { get; set; }
    }
}
