/*
 * The lambda parameter writes nothing itself; the member access on it adds the field and table
 * name.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace DalveTec.Core.TypeSafe.Nodes
{
    class Parameter : INodeType
    {
        public ExpressionType Type
        {
            get { return ExpressionType.Parameter; }
        }

        public void Handle(List<IQueryString> sb, Expression expression)
        {
        }
    }
}
