using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq.Expressions;
using DalveTec.Core.Extensions;
using DalveTec.Core.TypeSafe.Expressions;
using DalveTec.Core.TypeSafe.Nodes;

namespace DalveTec.Core.TypeSafe
{
    public enum DatabaseTypes
    {
        Sql = 0,
        Oracle
    }

    interface IExpression
    {
        Type Type { get; }
        void Handle(List<IQueryString> sb, Expression expression);
    }

    interface INodeType
    {
        ExpressionType Type { get; }
        void Handle(List<IQueryString> sb, Expression expression);
    }
}
