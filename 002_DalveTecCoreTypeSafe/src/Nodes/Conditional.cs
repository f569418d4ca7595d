using System;
using System.Collections.Generic;
using System.Linq.Expressions;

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
            dynamic testExpression = ((dynamic)expression).Test;
            DecisionMaker.Instance.NodeTypeHandle(sb, testExpression);
        }
    }
}
