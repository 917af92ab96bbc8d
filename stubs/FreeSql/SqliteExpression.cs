// Stand-in for FreeSql (not served by any registry here): translates the Where predicates that
// this program writes into SQLite SQL, and converts values to and from the database.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;

namespace FreeSql
{
    internal static class SqliteExpression
    {
        /// <summary>
        /// The text Microsoft.Data.Sqlite writes for a DateTime, so that stored dates compare as text.
        /// </summary>
        private const string DateFormat = @"yyyy\-MM\-dd HH\:mm\:ss.FFFFFFF";

        /// <summary>
        /// The predicate as SQL; values go into the list as @pN, or are written as literals when it is null.
        /// Captured values are read now.
        /// </summary>
        public static string Translate(LambdaExpression predicate, List<object> values) => Sql(predicate.Body, values);

        private static string Sql(Expression e, List<object> values)
        {
            if (!DependsOnParameter(e))
            {
                return Value(Evaluate(e), values);
            }
            switch (e.NodeType)
            {
                case ExpressionType.AndAlso:
                case ExpressionType.OrElse:
                    var logical = (BinaryExpression)e;
                    return "(" + Sql(logical.Left, values) + (e.NodeType == ExpressionType.AndAlso ? " AND " : " OR ") + Sql(logical.Right, values) + ")";
                case ExpressionType.Not:
                    return "NOT (" + Sql(((UnaryExpression)e).Operand, values) + ")";
                case ExpressionType.Convert:
                case ExpressionType.ConvertChecked:
                    return Sql(((UnaryExpression)e).Operand, values);
                case ExpressionType.MemberAccess when ((MemberExpression)e).Expression is ParameterExpression:
                    return ((MemberExpression)e).Member.Name;
                case ExpressionType.Equal:
                case ExpressionType.NotEqual:
                case ExpressionType.LessThan:
                case ExpressionType.LessThanOrEqual:
                case ExpressionType.GreaterThan:
                case ExpressionType.GreaterThanOrEqual:
                    return Comparison((BinaryExpression)e, values);
                case ExpressionType.Call:
                    var call = (MethodCallExpression)e;
                    if (call.Method.DeclaringType == typeof(string) && call.Method.Name == nameof(string.Contains)
                        && call.Arguments.Count == 1 && !DependsOnParameter(call.Arguments[0]))
                    {
                        string text = (string)Evaluate(call.Arguments[0]);
                        string pattern = "%" + text?.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_") + "%";
                        return Sql(call.Object, values) + " LIKE " + Value(text == null ? null : pattern, values) + " ESCAPE '\\'";
                    }
                    break;
            }
            // Any node not handled above ends here, so among method calls only string.Contains
            // reaches SQL in this stub, and no arithmetic does either. FreeSql itself translates
            // many more, such as StartsWith, EndsWith and arithmetic operators.
            throw new NotSupportedException("Not translated to SQL: " + e);
        }

        private static string Comparison(BinaryExpression e, List<object> values)
        {
            bool equality = e.NodeType == ExpressionType.Equal || e.NodeType == ExpressionType.NotEqual;
            // A comparison with null, on either side, becomes IS NULL / IS NOT NULL.
            if (equality)
            {
                Expression other = IsNull(e.Right) ? e.Left : IsNull(e.Left) ? e.Right : null;
                if (other != null)
                {
                    return Sql(other, values) + (e.NodeType == ExpressionType.Equal ? " IS NULL" : " IS NOT NULL");
                }
            }
            string op = e.NodeType switch
            {
                ExpressionType.Equal => " = ",
                ExpressionType.NotEqual => " <> ",
                ExpressionType.LessThan => " < ",
                ExpressionType.LessThanOrEqual => " <= ",
                ExpressionType.GreaterThan => " > ",
                _ => " >= "
            };
            return Sql(e.Left, values) + op + Sql(e.Right, values);
        }

        private static bool IsNull(Expression e) => !DependsOnParameter(e) && Evaluate(e) == null;

        private static string Value(object value, List<object> values)
        {
            if (values == null)
            {
                return Literal(value);
            }
            values.Add(ToDb(value));
            return "@p" + (values.Count - 1);
        }

        private static string Literal(object value)
        {
            switch (ToDb(value))
            {
                case DBNull _:
                    return "NULL";
                case string s:
                    return "'" + s.Replace("'", "''") + "'";
                case IFormattable f:
                    return f.ToString(null, CultureInfo.InvariantCulture);
                default:
                    throw new NotSupportedException("No SQL literal for " + value.GetType());
            }
        }

        /// <summary>
        /// The value as stored: dates as text, enums as integers, null as DBNull.
        /// </summary>
        public static object ToDb(object value)
        {
            switch (value)
            {
                case null:
                    return DBNull.Value;
                case Enum _:
                    return Convert.ToInt64(value, CultureInfo.InvariantCulture);
                case DateTime d:
                    return d.ToString(DateFormat, CultureInfo.InvariantCulture);
                default:
                    return value;
            }
        }

        /// <summary>
        /// The stored value as the property's type.
        /// </summary>
        public static object FromDb(object value, Type type)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || value is DBNull)
            {
                return type.IsValueType && target == type ? Activator.CreateInstance(type) : null;
            }
            if (target.IsEnum)
            {
                return Enum.ToObject(target, Convert.ToInt64(value, CultureInfo.InvariantCulture));
            }
            if (target == typeof(DateTime) && value is string s)
            {
                return DateTime.Parse(s, CultureInfo.InvariantCulture);
            }
            return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The value of an expression that does not use the lambda's parameter (constants, captured
        /// locals and fields).
        /// </summary>
        private static object Evaluate(Expression e)
        {
            switch (e)
            {
                case ConstantExpression c:
                    return c.Value;
                case MemberExpression m when m.Member is FieldInfo field:
                    return field.GetValue(m.Expression == null ? null : Evaluate(m.Expression));
                case MemberExpression m when m.Member is PropertyInfo property:
                    return property.GetValue(m.Expression == null ? null : Evaluate(m.Expression));
                default:
                    return Expression.Lambda(e).Compile().DynamicInvoke();
            }
        }

        private static bool DependsOnParameter(Expression e)
        {
            var finder = new ParameterFinder();
            finder.Visit(e);
            return finder.Found;
        }

        private class ParameterFinder : ExpressionVisitor
        {
            public bool Found { get; private set; }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                Found = true;
                return node;
            }
        }
    }
}
