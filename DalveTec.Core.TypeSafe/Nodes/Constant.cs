/*
 * Turns a constant into a query parameter: null or a primitive value goes into the DecisionMaker's
 * parameters and its name is written as a Value fragment.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DalveTec.Core.Extensions;
using DalveTec.Core.TypeSafe.Domain;

namespace DalveTec.Core.TypeSafe.Nodes
{
    class Constant : INodeType
    {
        public ExpressionType Type
        {
            get { return (ExpressionType.Constant); }
        }

        public void Handle(List<IQueryString> sb, Expression expression)
        {
            var constExpression = expression as ConstantExpression;
            // A constant of any other type adds no fragment at all.
            if ((constExpression.Value != null && constExpression.Value.GetType().IsDotNetPirimitive())
                || constExpression.Value == null  //I have added here, becase  if we cannot pass null value if will be problem while executing
            ) {
                // Returns e.g. @p0 or :p0 by database type, NULL for null with no parameter added,
                // and stores an enum as its Int32.
                var strValue = DecisionMaker.Instance.rightHandsideValueCorrelation(constExpression.Value);
                sb.Add(new MyQueryString {
                    Text = strValue,
                    Type = QueryStringTypes.Value
                });
            }
        }
    }
}
