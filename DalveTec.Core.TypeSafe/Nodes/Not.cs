/*
 * Adds only the @NOT@ mark for a Not node; MemberAccess and Call later remove it and negate their
 * own SQL.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DalveTec.Core.TypeSafe.Domain;

namespace DalveTec.Core.TypeSafe.Nodes
{
    class Not : INodeType
    {
        public ExpressionType Type
        {
            get { return (ExpressionType.Not); }
        }

        public void Handle(List<IQueryString> sb, Expression expression)
        {
            sb.Add(new MyQueryString { Text = "@NOT@" });
        }
    }
}
