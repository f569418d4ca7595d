/*
 * Writes the members of a projection such as new { x.Id, x.Name } as Field fragments, one per
 * constructor argument, each tagged with its owner's type name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DalveTec.Core.Extensions;
using DalveTec.Core.TypeSafe.Domain;

namespace DalveTec.Core.TypeSafe.Nodes
{
    class New : INodeType
    {
        public ExpressionType Type
        {
            get { return (ExpressionType.New); }
        }

        public void Handle(List<IQueryString> fields, Expression expression)
        {
            var newExpression = expression as NewExpression;
            var arguments = newExpression.Arguments;

            var members = newExpression.Members;
            for (var i = 0; i < arguments.Count; i++)
            {
                // Each argument must be a member access; anything else, such as a constant, makes
                // this cast throw.
                var memberExpression = (MemberExpression)arguments[i];
                var nodeText = memberExpression.Member.Name;
                // When the members match the arguments one to one, as in an anonymous type, the
                // member name is written: new { Key = x.Id } writes Key, not Id.
                if (members.Count == arguments.Count)
                    nodeText = members[i].Name;
                // The table name is the type of the member's owner, e.g. Customer for x.Id when x
                // is a Customer.
                fields.Add(new MyQueryString
                {
                    Text = nodeText,
                    TableName = memberExpression.Expression.Type.Name,
                    Type = QueryStringTypes.Field
                });
            }
        }
    }
}
