/*
 * Extension methods that hand a method-call expression to a query provider and cast the result to
 * an ordered queryable, untyped or typed.
 */
using System.Linq.Expressions;
using System.Linq;

namespace DynamicLINQ
{
    public static class QueryProviderExtensions
    {
        public static IOrderedQueryable CreateOrderedQuery(this IQueryProvider provider, MethodCallExpression call)
        {
            // This cast throws InvalidCastException if the provider's query is not ordered.
            return (IOrderedQueryable)provider.CreateQuery(call);
        }

        public static IOrderedQueryable<T> CreateOrderedQuery<T>(this IQueryProvider provider, MethodCallExpression call)
        {
            return (IOrderedQueryable<T>)provider.CreateQuery(call);
        }
    }
}
