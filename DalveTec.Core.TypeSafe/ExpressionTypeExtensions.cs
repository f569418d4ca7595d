/*
 * Maps a LINQ expression node type to its SQL operator text; only the six comparisons and the two
 * short-circuit logical operators have one.
 */
using System.Linq.Expressions;

namespace DalveTec.Core.TypeSafe
{
    static class ExpressionTypeExtensions
    {
        /// <summary>
        /// The SQL operator, with its spaces, of a comparison or a logical expression type
        /// </summary>
        public static string ToSqlOperator(this ExpressionType type)
        {
            switch (type)
            {
                // Each operator carries its own surrounding spaces, so callers join the pieces of
                // a condition with an empty separator.
                case ExpressionType.Equal: return " = ";
                case ExpressionType.NotEqual: return " <> ";
                case ExpressionType.GreaterThan: return " > ";
                case ExpressionType.GreaterThanOrEqual: return " >= ";
                case ExpressionType.LessThan: return " < ";
                case ExpressionType.LessThanOrEqual: return " <= ";
                case ExpressionType.AndAlso: return " AND ";
                case ExpressionType.OrElse: return " OR ";
                // Any other node type that reaches this switch throws SqlQueryBuilderException,
                // with the type's name in the message.
                default: throw new SqlQueryBuilderException("'{0}' has no SQL operator", type);
            }
        }
    }
}
