/*
 * Holds one join: its query fragments, the left and right table names, and its type and direction.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace DalveTec.Core.TypeSafe.Domain
{
    class JoinContent
    {
        public JoinContent()
        {
            this.QueryStrings = new List<IQueryString>();
            // A new join is Inner and Left until these are set.
            this.JoinType = JoinTypes.Inner;
            this.JoinDirection = JoinDirections.Left;
        }

        public List<IQueryString> QueryStrings { get; set; }
        public String LeftTableName { get; set; }
        public String RightTableName { get; set; }
        public JoinTypes JoinType { get; set; }
        public JoinDirections JoinDirection { get; set; }
    }
}
