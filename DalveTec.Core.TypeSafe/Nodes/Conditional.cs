/*
 * Writes a conditional (test ? a : b) as CASE WHEN test THEN a ELSE b END, each part through the
 * thread's DecisionMaker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DalveTec.Core.TypeSafe.Domain;

namespace DalveTec.Core.TypeSafe.Nodes
{
    class Conditional : INodeType
    {
        public ExpressionType Type
        {
            get { return ExpressionType.Conditional; }
        }

        public void Handle(List<IQueryString> sb, Expression expression)
        {
            var conditionalExpression = (ConditionalExpression)expression;
            sb.Add(new MyQueryString { Text = "CASE WHEN " });
            // Marks where the test's fragments begin, so only they are retagged.
            var testStart = sb.Count;
            DecisionMaker.Instance.NodeTypeHandle(sb, conditionalExpression.Test);
            // The test is a condition of its own, so a bool member keeps its " = 1".
            sb.Skip(testStart).Where(p => p.Type == QueryStringTypes.RemoveMe).ToList().ForEach(p => p.Type = QueryStringTypes.Text);
            sb.Add(new MyQueryString { Text = " THEN " });
            // The branches keep their RemoveMe marks, so an enclosing = or <> comparison can still
            // drop a branch's " = 1".
            DecisionMaker.Instance.NodeTypeHandle(sb, conditionalExpression.IfTrue);
            sb.Add(new MyQueryString { Text = " ELSE " });
            DecisionMaker.Instance.NodeTypeHandle(sb, conditionalExpression.IfFalse);
            sb.Add(new MyQueryString { Text = " END" });
        }
    }
}
