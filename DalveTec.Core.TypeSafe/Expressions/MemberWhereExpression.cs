/*
 * Passes a member expression on to the node-type handlers, where MemberAccess writes it.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DalveTec.Core.TypeSafe.Domain;
namespace DalveTec.Core.TypeSafe.Expressions
{
    class MemberWhereExpression : IExpression
    {
        public Type Type
        {
            get { return typeof(MemberExpression); }
        }

        public void Handle(List<IQueryString> sb, Expression expression)
        {
            var memberExpression = expression as MemberExpression;
            // Found by node type, so this reaches MemberAccess rather than coming back here.
            DecisionMaker.Instance.NodeTypeHandle(sb, memberExpression);
        }
    }
}
