/*
 * Turns a binary expression such as x.Age > 5 into fragments appended in order: the left side, the
 * SQL operator, then the right side. Each side goes back through the thread's DecisionMaker, so
 * nested nodes are handled by their own node types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DalveTec.Core.Extensions;
using DalveTec.Core.TypeSafe.Domain;

namespace DalveTec.Core.TypeSafe.Expressions
{
    class BinaryWhereExpression : IExpression
    {
        public Type Type
        {
            get { return typeof(BinaryExpression); }
        }

        public void Handle(List<IQueryString> sb, Expression expression)
        {
            var binaryExpression = expression as BinaryExpression;

            var leftHandSide = binaryExpression.Left;
            // Remembers where the left side's fragments begin, so only they are searched for
            // RemoveMe marks below.
            var leftHandSideStart = sb.Count;
            DecisionMaker.Instance.NodeTypeHandle(sb, leftHandSide);
            // The Not node handler only writes the @NOT@ mark, so a negated member or call on this
            // side has its operand handled here as well.
            var ue = leftHandSide as UnaryExpression;
            if (leftHandSide.NodeType == ExpressionType.Not && 
                ue != null && ue.Operand != null && (ue.Operand.NodeType == ExpressionType.MemberAccess || ue.Operand.NodeType == ExpressionType.Call)) 
                DecisionMaker.Instance.NodeTypeHandle(sb, ue.Operand);
            // A bool member adds " = 1" tagged RemoveMe; compared with = or <>, that text is
            // dropped, so x.Active == flag gives "Active = @p0", not "Active = 1 = @p0".
            var removeMe = sb.Skip(leftHandSideStart).Where(p => p.Type == QueryStringTypes.RemoveMe).ToList();
            if (removeMe.Any() &&
                (binaryExpression.NodeType == ExpressionType.Equal || binaryExpression.NodeType == ExpressionType.NotEqual)) {
                    sb.RemoveAll(removeMe.Contains);
            }

            // The operator text comes from the node type through ToSqlOperator and sits between
            // the two sides.
            var strCompare = binaryExpression.NodeType.ToSqlOperator();
            sb.Add(new MyQueryString { Text = strCompare });

            var rightHandSide = binaryExpression.Right;
            DecisionMaker.Instance.NodeTypeHandle(sb, rightHandSide);
            var ue2 = rightHandSide as UnaryExpression;
            // The right side gets the same Not handling as the left, but its RemoveMe marks stay
            // in place.
            if (rightHandSide.NodeType == ExpressionType.Not 
                && ue2 != null && ue2.Operand != null && (ue2.Operand.NodeType == ExpressionType.MemberAccess || ue2.Operand.NodeType == ExpressionType.Call)) 
                DecisionMaker.Instance.NodeTypeHandle(sb, ue2.Operand);
        }
    }
}
