/*
 * Translates the method calls the builder supports into SQL fragments: ToDateTime as a CONVERT,
 * IsNullOrEmpty as a null-or-empty test, Contains as an IN list, and AsEnumerable and op_Implicit
 * through their arguments only. Any other method name adds nothing. Arguments go back through the
 * thread's DecisionMaker in the order the SQL needs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using DalveTec.Core.TypeSafe.Domain;

namespace DalveTec.Core.TypeSafe.Nodes
{
    class Call : INodeType
    {
        public ExpressionType Type
        {
            get { return ExpressionType.Call; }
        }

        public void Handle(List<IQueryString> sb, Expression expression)
        {
            var methodCallExpression = expression as MethodCallExpression;
            if (methodCallExpression.Method.Name == "ToDateTime")
            { 
                sb.Add(new MyQueryString { Text = " (CONVERT(VARCHAR(10)," });
                // Only the first argument is read, so this fits a call whose first argument is the
                // member.
                DecisionMaker.Instance.NodeTypeHandle(sb, methodCallExpression.Arguments[0]);  // x.Trans_Date
                sb.Add(new MyQueryString { Text = " ,110))" });
            }
            else if (methodCallExpression.Method.Name == "IsNullOrEmpty")
            {
                sb.Add(new MyQueryString { Text = "(" });
                // The argument is handled twice, once per test, so a captured value adds two
                // parameters, e.g. @p0 and @p1.
                DecisionMaker.Instance.NodeTypeHandle(sb, methodCallExpression.Arguments[0]);
                sb.Add(new MyQueryString { Text = " IS NULL OR " });
                DecisionMaker.Instance.NodeTypeHandle(sb, methodCallExpression.Arguments[0]);
                sb.Add(new MyQueryString { Text = " = '')" });
            }
            else if (methodCallExpression.Method.Name == "Contains")
            {
                // Property members among the arguments come first, so for ids.Contains(x.Id) the
                // column is written before IN.
                methodCallExpression.Arguments
                   .Where(p => p.NodeType == ExpressionType.MemberAccess
                     && ((MemberExpression)p).Member.MemberType == MemberTypes.Property)
                   .ToList().ForEach(p =>
                   {
                       DecisionMaker.Instance.NodeTypeHandle(sb, p);
                   });

                //  NOT 처리
                if (sb.Any(p => p.Text == "@NOT@"))
                {
                    sb.RemoveAll(p => p.Text == "@NOT@");
                    sb.Add(new MyQueryString { Text = " NOT" });
                }

                sb.Add(new MyQueryString { Text = " IN" });

                // The other arguments, such as a captured list, write the value list, e.g. "
                // (@p0,@p1)" from MemberAccess.
                methodCallExpression.Arguments
                                       .Where(p => p.NodeType != ExpressionType.MemberAccess
                                         || ((MemberExpression)p).Member.MemberType != MemberTypes.Property)
                                       .ToList().ForEach(p =>
                                       {
                                           DecisionMaker.Instance.NodeTypeHandle(sb, p);
                                       });

                // The call's Object goes last; for a static Contains it is null and NodeTypeHandle
                // returns at once.
                DecisionMaker.Instance.NodeTypeHandle(sb, methodCallExpression.Object);

            }
            else if (methodCallExpression.Method.Name == "AsEnumerable" || methodCallExpression.Method.Name == "op_Implicit")
            {
                // These calls add no SQL of their own; each argument is handled in order.
                foreach (var argument in methodCallExpression.Arguments)
                {
                    DecisionMaker.Instance.NodeTypeHandle(sb, argument);
                }
            }
        }
    }
}
