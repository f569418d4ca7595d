/*
 * Wraps an OrElse node in parentheses around what BinaryWhereExpression writes for it.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DalveTec.Core.TypeSafe.Domain;

namespace DalveTec.Core.TypeSafe.Nodes
{
    class OrElse : INodeType
    {
        public ExpressionType Type
        {
            get { return ExpressionType.OrElse; }
        }

        public void Handle(List<IQueryString> sb, Expression expression)
        {
            sb.Add(new MyQueryString { Text = "(" });
            // The parentheses keep both sides grouped when the OrElse sits inside another
            // condition.
            DecisionMaker.Instance.ExpressionHandle(sb, expression);
            sb.Add(new MyQueryString { Text = ")" });
        }
    }
}
