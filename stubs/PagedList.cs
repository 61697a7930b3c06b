// Stands in for the PagedList package (namespace PagedList), which no package registry serves.
// Only ToPagedList(IQueryable<T>, pageNumber, pageSize) is used, and its result only as an
// IEnumerable<T>: it counts the query, then loads one page (pages start at 1).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace PagedList
{
    public interface IPagedList<out T> : IEnumerable<T>
    {
    }

    public class PagedList<T> : IPagedList<T>
    {
        private readonly List<T> _subset = new List<T>();

        public PagedList(IQueryable<T> superset, int pageNumber, int pageSize)
        {
            if (pageNumber < 1)
                throw new ArgumentOutOfRangeException("pageNumber", pageNumber, "PageNumber cannot be below 1.");
            if (pageSize < 1)
                throw new ArgumentOutOfRangeException("pageSize", pageSize, "PageSize cannot be less than 1.");

            if (superset.Count() > 0)
                _subset.AddRange(superset.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToList());
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _subset.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public static class PagedListExtensions
    {
        public static IPagedList<T> ToPagedList<T>(this IQueryable<T> superset, int pageNumber, int pageSize)
        {
            return new PagedList<T>(superset, pageNumber, pageSize);
        }
    }
}
