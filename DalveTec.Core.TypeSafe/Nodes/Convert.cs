/*
 * Drops a conversion and handles only its operand, so the SQL shows the inner member or value.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace DalveTec.Core.TypeSafe.Nodes
{
    class Convert : INodeType
    {
        public ExpressionType Type
        {
            get { return ExpressionType.Convert; }
        }

        public void Handle(List<IQueryString> sb, Expression expression)
        {
            var unaryExpression = expression as UnaryExpression;
            var operandExpression = unaryExpression.Operand;
            // ExpressionHandle picks by class; a member operand reaches MemberWhereExpression and
            // then MemberAccess.
            DecisionMaker.Instance.ExpressionHandle(sb, operandExpression);
        }
    }

}
