/*
 * Wraps an AndAlso node in parentheses around what BinaryWhereExpression writes for it.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DalveTec.Core.TypeSafe.Domain;

namespace DalveTec.Core.TypeSafe.Nodes
{
    class AndAlso : INodeType
    {
        public ExpressionType Type
        {
            get { return ExpressionType.AndAlso; }
        }

        public void Handle(List<IQueryString> sb, Expression expression)
        {
            sb.Add(new MyQueryString { Text = "("});
            // ExpressionHandle picks by class, so the same node reaches BinaryWhereExpression
            // instead of coming back here.
            DecisionMaker.Instance.ExpressionHandle(sb, expression);
            sb.Add(new MyQueryString { Text = ")" });
        }
    }
}
