using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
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

    /// <summary>
    /// Hands each expression to the IExpression or INodeType of the assembly that takes it, and
    /// turns values into the parameters of the query being built. Each SqlQueryBuilder has its own
    /// DecisionMaker, and makes it the Instance of its thread before it hands an expression on.
    /// </summary>
    class DecisionMaker
    {
        static readonly List<IExpression> expressions = CreateAll<IExpression>();
        static readonly Dictionary<ExpressionType, INodeType> nodeTypes = CreateAll<INodeType>().ToDictionary(p => p.Type);

        [ThreadStatic]
        static DecisionMaker instance;

        public static DecisionMaker Instance
        {
            get { return instance; }
            set { instance = value; }
        }

        public DecisionMaker(DatabaseTypes databaseType)
        {
            DatabaseType = databaseType;
            Parameters = new Dictionary<string, object>();
        }

        public DatabaseTypes DatabaseType { get; private set; }
        public IDictionary<string, object> Parameters { get; private set; }

        static List<T> CreateAll<T>()
        {
            return typeof(DecisionMaker).Assembly.GetTypes()
                .Where(p => typeof(T).IsAssignableFrom(p) && p.IsClass && !p.IsAbstract)
                .Select(p => (T)Activator.CreateInstance(p))
                .ToList();
        }

        public void ExpressionHandle(List<IQueryString> sb, Expression expression)
        {
            var handler = expressions.FirstOrDefault(p => p.Type.IsAssignableFrom(expression.GetType()));
            if (handler == null)
                throw new SqlQueryBuilderException("No handler takes the expression '{0}' ({1})", expression, expression.NodeType);
            handler.Handle(sb, expression);
        }

        public void NodeTypeHandle(List<IQueryString> sb, Expression expression)
        {
            if (expression == null)
                return;
            INodeType nodeType;
            if (nodeTypes.TryGetValue(expression.NodeType, out nodeType))
                nodeType.Handle(sb, expression);
            else
                ExpressionHandle(sb, expression);
        }

        /// <summary>
        /// Adds the value, an enum as its Int32, to the parameters and returns the parameter's name;
        /// null gives NULL.
        /// </summary>
        public string rightHandsideValueCorrelation(object value)
        {
            if (value == null)
                return "NULL";
            if (value.GetType().IsEnum)
                value = System.Convert.ToInt32(value);
            var name = String.Format("{0}p{1}", DatabaseType == DatabaseTypes.Oracle ? ":" : "@", Parameters.Count);
            Parameters.Add(name, value);
            return name;
        }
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
