/*
 * For an invocation, handles only the invoked expression; its arguments are not visited.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DalveTec.Core.Extensions;
using DalveTec.Core.TypeSafe.Domain;

namespace DalveTec.Core.TypeSafe.Nodes
{
    class Invoke : INodeType
    {
        public ExpressionType Type
        {
            get { return ExpressionType.Invoke; }
        }

        public void Handle(List<IQueryString> sb, Expression expression)
        {
            var invokeExpression = expression as InvocationExpression;
            // A lambda target reaches LambdaWhereExpression, which writes only its body.
            DecisionMaker.Instance.ExpressionHandle(sb, invokeExpression.Expression);
        }
    }
}
