/*
 * Hands an inequality node to ExpressionHandle, so BinaryWhereExpression writes both sides with
 * the operator between them.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace DalveTec.Core.TypeSafe.Nodes
{
    class NotEqual : INodeType
    {
        public ExpressionType Type
        {
            get { return ExpressionType.NotEqual; }
        }

        public void Handle(List<IQueryString> sb, Expression expression)
        {
            DecisionMaker.Instance.ExpressionHandle(sb, expression);
        }
    }
}
