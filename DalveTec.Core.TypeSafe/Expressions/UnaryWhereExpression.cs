/*
 * For a unary expression, writes the @NOT@ mark if it is a Not, then handles the operand.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DalveTec.Core.TypeSafe.Domain;

namespace DalveTec.Core.TypeSafe.Expressions
{
    class UnaryWhereExpression : IExpression
    {
        public Type Type
        {
            get { return typeof(UnaryExpression); }
        }

        public void Handle(List<IQueryString> sb, Expression expression)
        {
            var unaryExpression = expression as UnaryExpression;
            // The Not handler only adds the @NOT@ mark; MemberAccess or Call consumes it later.
            if (unaryExpression.NodeType == ExpressionType.Not)
                DecisionMaker.Instance.NodeTypeHandle(sb, expression);

            var operandExpression = unaryExpression.Operand;
            // Any other unary, such as a Convert, adds nothing itself; only its operand gives
            // fragments.
            DecisionMaker.Instance.NodeTypeHandle(sb, operandExpression);
        }
    }
}
