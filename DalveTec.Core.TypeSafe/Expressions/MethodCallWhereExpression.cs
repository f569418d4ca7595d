/*
 * Sends a method call on to the Call node handler.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DalveTec.Core.TypeSafe.Domain;

namespace DalveTec.Core.TypeSafe.Expressions
{
    class MethodCallWhereExpression : IExpression
    {
        public Type Type
        {
            get { return typeof(MethodCallExpression); }
        }

        public void Handle(List<IQueryString> sb, Expression expression)
        {            
            // Call knows a fixed set of method names; any other call adds no fragments.
            DecisionMaker.Instance.NodeTypeHandle(sb, expression);
        }
    }
}
