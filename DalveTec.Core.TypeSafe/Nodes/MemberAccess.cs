/*
 * Turns a member access into SQL. A member of the lambda parameter becomes a Field fragment with
 * its owner's type name as the table; a bool member gets " = 1" or " = 0", and HasValue becomes IS
 * NOT NULL or IS NULL. A chain rooted at a captured constant or a static member is run and written
 * as parameters. The @NOT@ mark left by the Not handler is consumed here to flip a test. The owner
 * of a member is handled first, so nested chains recurse through the thread's DecisionMaker
 * innermost first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Linq.Expressions;
using System.Reflection;
using DalveTec.Core.Extensions;
using DalveTec.Core.TypeSafe.Domain;

namespace DalveTec.Core.TypeSafe.Nodes
{
    class MemberAccess : INodeType
    {
        public ExpressionType Type
        {
            get { return ExpressionType.MemberAccess; }
        }

        public void Handle(List<IQueryString> sb, Expression expression)
        {
            var memberExpression = expression as MemberExpression;
            // A member chain that starts at a constant (a captured variable) or at a static member
            // is a value, read whole below.
            var root = memberExpression.Expression;
            while (root is MemberExpression) root = ((MemberExpression)root).Expression;
            // For x.Order.Id the root is the parameter x, so it is a column path; for a captured
            // id.Value the root is a constant, so it is a value.
            var isValue = root == null || root is ConstantExpression;
            // Handles the owner first; for x.Active the owner is the parameter x, whose handler
            // writes nothing.
            if (!isValue)
                DecisionMaker.Instance.NodeTypeHandle(sb, memberExpression.Expression);

            //  Convert은 To_Int32 method call 경우 발생
            if (memberExpression.Expression?.NodeType == ExpressionType.Parameter)
            {
                var nodeText = memberExpression.Member.Name;
                // The table name is the CLR type name of the parameter, e.g. Customer for x.Name
                // when x is a Customer.
                var tableName = memberExpression.Expression.Type.Name;
                sb.Add(new MyQueryString {
                    Text = nodeText,
                    TableName = tableName,
                    Type = QueryStringTypes.Field
                });

            }
            if (memberExpression.Expression?.NodeType == ExpressionType.Convert) {
                var nodeText = memberExpression.Member.Name;
                // The table name comes from the converted operand's type; this fragment is typed
                // Text, since Type is not set.
                var tableName = ((UnaryExpression)(memberExpression.Expression)).Operand.Type.Name;
                sb.Add(new MyQueryString {
                    Text = nodeText,
                    TableName = tableName
                });
            }

            // The owner has already written its field, so " IS NOT NULL" follows it; a pending
            // @NOT@ turns it into " IS NULL".
            if (memberExpression.Member.MemberType == MemberTypes.Property
                && memberExpression.Member.Name == "HasValue")
            {
                var strCompare = " IS NOT NULL";
                if (sb.Any(p => p.Text == "@NOT@"))
                {
                    // Only the first @NOT@ mark in the list is consumed.
                    var index = sb.FindIndex(p => p.Text == "@NOT@");
                    sb.RemoveAt(index);
                    strCompare = strCompare.Replace("NOT ", "");
                }
                sb.Add(new MyQueryString { Text = strCompare });
            }
            else if (!isValue && memberExpression.Type == typeof(Boolean))
            {
                // A bool column needs an explicit test: x.Active gives "Active = 1" and !x.Active
                // gives "Active = 0".
                var strCompare = " = 1";
                if (sb.Any(p => p.Text == "@NOT@"))
                {
                    var index = sb.FindIndex(p => p.Text == "@NOT@");
                    sb.RemoveAt(index);
                    strCompare = strCompare.Replace("1", "0");
                }
                // Tagged RemoveMe so BinaryWhereExpression can drop it when the member is itself
                // compared with = or <>.
                sb.Add(new MyQueryString { Text = strCompare, Type = QueryStringTypes.RemoveMe });
            }

            if (isValue)
            {
                // Compiles the chain into a delegate and runs it to read the current value of the
                // captured variable or static member.
                var evaluatedValue = Expression.Lambda(memberExpression).Compile().DynamicInvoke();
                // A non-string sequence becomes a parameter list: ids {3, 5} gives " (@p0,@p1)"
                // when no parameters came before, as numbering follows the parameter count.
                if (evaluatedValue is IEnumerable && !(evaluatedValue is string))
                {
                    var collection = (IEnumerable)evaluatedValue;
                    var strValue = "";
                    foreach (var item in collection)
                    {
                        // Each item becomes its own parameter, or NULL for a null item.
                        var constantValue = DecisionMaker.Instance.rightHandsideValueCorrelation(item);
                        strValue += String.Format("{0},", constantValue);
                    }
                    // An empty list gives an empty subquery: IN matches no row and NOT IN every row.
                    strValue = strValue.Length == 0
                        ? (DecisionMaker.Instance.DatabaseType == DatabaseTypes.Oracle ? "SELECT NULL FROM DUAL WHERE 1 = 0" : "SELECT NULL WHERE 1 = 0")
                        : strValue.Remove(strValue.Length - 1);
                    // The list is wrapped as " (…)" and tagged Value, to follow the " IN" that
                    // Call writes.
                    sb.Add(new MyQueryString { Text = String.Format(" ({0})", strValue), Type = QueryStringTypes.Value });
                }
                else if(evaluatedValue == null || evaluatedValue.GetType().IsDotNetPirimitive())
                {
                    // One null or primitive value becomes one parameter name, or NULL.
                    var strValue = DecisionMaker.Instance.rightHandsideValueCorrelation(evaluatedValue);
                    sb.Add(new MyQueryString { Text = strValue, Type = QueryStringTypes.Value });
                }
                else
                {
                    // Any other object, such as an anonymous type, is read through the first
                    // property GetProperties returns, handled again as a member of a constant.
                    var constantExp = Expression.Constant(evaluatedValue);
                    var dynamicProperties = evaluatedValue.GetType().GetProperties();
                    var memberExp = Expression.PropertyOrField(constantExp, dynamicProperties[0].Name);
                    DecisionMaker.Instance.NodeTypeHandle(sb, memberExp);
                }
            }
        }
    }
}
