using System;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;

namespace DynamicLINQ
{
    /// <summary>
    /// Where, OrderBy and ThenBy written as lambdas over dynamic, such as ob => ob.PublishedOn or
    /// p => p["Customer"]["Name"]. The lambda runs once against a recorder that turns each member
    /// or indexer access, comparison, !, &amp;&amp; and || into an expression tree over T, so the
    /// query provider translates the result like any typed lambda.
    /// </summary>
    public static class DynamicQueryableExtensions
    {
        public static IQueryable<T> DynamicWhere<T>(this IQueryable<T> source, Func<dynamic, dynamic> predicate)
        {
            ParameterExpression parameter = Expression.Parameter(typeof(T), "p");
            return source.Where(Expression.Lambda<Func<T, bool>>(Record(predicate, parameter), parameter));
        }

        public static IOrderedQueryable<T> DynamicOrderBy<T>(this IQueryable<T> source, Func<dynamic, dynamic> keySelector)
        {
            return Order(source, "OrderBy", keySelector);
        }

        public static IOrderedQueryable<T> DynamicOrderByDescending<T>(this IQueryable<T> source, Func<dynamic, dynamic> keySelector)
        {
            return Order(source, "OrderByDescending", keySelector);
        }

        public static IOrderedQueryable<T> DynamicThenBy<T>(this IOrderedQueryable<T> source, Func<dynamic, dynamic> keySelector)
        {
            return Order(source, "ThenBy", keySelector);
        }

        public static IOrderedQueryable<T> DynamicThenByDescending<T>(this IOrderedQueryable<T> source, Func<dynamic, dynamic> keySelector)
        {
            return Order(source, "ThenByDescending", keySelector);
        }

        private static IOrderedQueryable<T> Order<T>(IQueryable<T> source, string methodName, Func<dynamic, dynamic> keySelector)
        {
            ParameterExpression parameter = Expression.Parameter(typeof(T), "p");
            Expression key = Record(keySelector, parameter);
            MethodCallExpression call = Expression.Call(typeof(Queryable), methodName, new[] { typeof(T), key.Type },
                source.Expression, Expression.Quote(Expression.Lambda(key, parameter)));
            return source.Provider.CreateOrderedQuery<T>(call);
        }

        private static Expression Record(Func<dynamic, dynamic> lambda, ParameterExpression parameter)
        {
            return ToExpression(lambda(new Recorder(parameter)), null);
        }

        private static Expression ToExpression(object value, Type type)
        {
            IRecorded recorded = value as IRecorded;
            if (recorded != null)
            {
                return recorded.Expression;
            }
            if (type == null)
            {
                return Expression.Constant(value);
            }
            if (value == null)
            {
                return Expression.Constant(null, type);
            }
            // A constant takes the type of the member it is compared with: 5 against a long, an
            // int against an enum, a DateTime against a DateTime?.
            Type valueType = Nullable.GetUnderlyingType(type) ?? type;
            if (valueType.IsEnum)
            {
                value = Enum.ToObject(valueType, value);
            }
            else if (value.GetType() != valueType && value is IConvertible && (valueType.IsPrimitive || valueType == typeof(decimal)))
            {
                value = Convert.ChangeType(value, valueType);
            }
            return Expression.Constant(value, type);
        }

        private static object Combine(ExpressionType operation, Expression left, object rightValue)
        {
            // Comparing with null, or a T with a T?, lifts the T side to T? as C# does.
            if (rightValue == null && left.Type.IsValueType && Nullable.GetUnderlyingType(left.Type) == null)
            {
                left = Expression.Convert(left, typeof(Nullable<>).MakeGenericType(left.Type));
            }
            Expression right = ToExpression(rightValue, left.Type);
            if (Nullable.GetUnderlyingType(right.Type) == left.Type)
            {
                left = Expression.Convert(left, right.Type);
            }
            else if (Nullable.GetUnderlyingType(left.Type) == right.Type)
            {
                right = Expression.Convert(right, left.Type);
            }

            switch (operation)
            {
                case ExpressionType.And:
                case ExpressionType.AndAlso:
                    return new Recorder(Expression.AndAlso(left, right));
                case ExpressionType.Or:
                case ExpressionType.OrElse:
                    return new Recorder(Expression.OrElse(left, right));
                default:
                    return new Recorder(Expression.MakeBinary(operation, left, right));
            }
        }

        private interface IRecorded
        {
            Expression Expression { get; }
        }

        /// <summary>
        /// Members of its own would hide the entity's members of the same name from the dynamic
        /// binder, so it has none but the operators; the expression is reached through IRecorded.
        /// Public, because the binder uses the operators only where they are accessible.
        /// </summary>
        public sealed class Recorder : DynamicObject, IRecorded
        {
            private readonly Expression _expression;

            internal Recorder(Expression expression)
            {
                _expression = expression;
            }

            Expression IRecorded.Expression
            {
                get { return _expression; }
            }

            public override bool TryGetMember(GetMemberBinder binder, out object result)
            {
                result = new Recorder(Expression.PropertyOrField(_expression, binder.Name));
                return true;
            }

            public override bool TryGetIndex(GetIndexBinder binder, object[] indexes, out object result)
            {
                result = new Recorder(Expression.PropertyOrField(_expression, (string)indexes[0]));
                return true;
            }

            public override bool TryUnaryOperation(UnaryOperationBinder binder, out object result)
            {
                switch (binder.Operation)
                {
                    case ExpressionType.IsFalse:
                    case ExpressionType.IsTrue:
                        // a && b runs as IsFalse(a) ? a : a & b (|| likewise with IsTrue), so
                        // answering false records both sides.
                        result = false;
                        return true;
                    case ExpressionType.Not:
                        result = new Recorder(Expression.Not(_expression));
                        return true;
                    default:
                        result = null;
                        return false;
                }
            }

            public override bool TryBinaryOperation(BinaryOperationBinder binder, object arg, out object result)
            {
                result = Combine(binder.Operation, _expression, arg);
                return true;
            }

            // The binder would take the reference comparison for == null and != null before
            // asking TryBinaryOperation, so these two are operators.
            public static object operator ==(Recorder left, object right)
            {
                return Combine(ExpressionType.Equal, left._expression, right);
            }

            public static object operator !=(Recorder left, object right)
            {
                return Combine(ExpressionType.NotEqual, left._expression, right);
            }
        }
    }
}
