/*
 * Hands an equality node to ExpressionHandle, where BinaryWhereExpression writes both sides and
 * the operator.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace DalveTec.Core.TypeSafe.Nodes
{
    class Equal : INodeType
    {
        public ExpressionType Type
        {
            get { return ExpressionType.Equal; }
        }

        public void Handle(List<IQueryString> sb, Expression expression)
        {
            DecisionMaker.Instance.ExpressionHandle(sb, expression);
        }
    }
}
