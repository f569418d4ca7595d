/*
 * Unwraps a lambda and handles only its body, since the parameter list gives no SQL.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DalveTec.Core.TypeSafe.Domain;

namespace DalveTec.Core.TypeSafe.Expressions
{
    class LambdaWhereExpression : IExpression
    {
        public Type Type
        {
            get { return typeof(LambdaExpression); }
        }

        public void Handle(List<IQueryString> sb, Expression expression)
        {
            var lambdaExpression = (LambdaExpression)expression;
            var bodyExpression = lambdaExpression.Body;
            // ExpressionHandle picks by class, so an AndAlso or OrElse body goes straight to
            // BinaryWhereExpression without parentheses.
            DecisionMaker.Instance.ExpressionHandle(sb, bodyExpression);
        }
    }
}
