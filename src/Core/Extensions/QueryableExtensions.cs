using System;
using System.Linq;
using System.Linq.Expressions;

namespace Core.Extensions
{
    public static class QueryableExtensions
    {
        /// <summary>
        /// Applies the predicate only when the condition holds.
        /// </summary>
        public static IQueryable<T> WhereIf<T>(this IQueryable<T> source, bool condition, Expression<Func<T, bool>> predicate)
        {
            return condition ? source.Where(predicate) : source;
        }
    }
}
