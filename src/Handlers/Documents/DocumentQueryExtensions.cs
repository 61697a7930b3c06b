/*
 * Narrows a document query by date range and by a list of filter conditions, then orders it.
 * Filter first applies the date window, then combines the filter conditions into one LinqKit
 * predicate and adds it as a Where, and finally hands the query to Sort. Sort reads the query's
 * sort fields in order: the first field starts the ordering and each later field adds a secondary
 * ordering to it.
 */
using System;
using System.Linq;
using Dallanix.Data.Extensions;
using LinqKit;
using DynamicLINQ;

namespace Dallanix.Data.Handlers.Documents
{
    public static class DocumentQueryExtensions
    {
        public static IQueryable<T> Filter<T>(this DocumentQuery _searchQuery, IQueryable<T> _currentQuery, DateTime? runningModifiedOn) where T : class, IDocument
        {

            var query = _currentQuery;
            // The date window is applied before any predicate, so the filter conditions only
            // narrow rows already inside the range.
            query = query.BuildDateRangeExpression(_searchQuery.Range, _searchQuery.DateType, _searchQuery.Month, _searchQuery.Year, _searchQuery.StartDate, _searchQuery.EndDate);

            // Starting from false means an empty predicate would match no rows, which is why it is
            // only applied after it has been started.
            ExpressionStarter<T> expression = PredicateBuilder.New<T>(false);

            if (_searchQuery.Filter.Count > 0)
            {
                expression = ExpressionBuilderExtensions.BuildExpression<T>(_searchQuery.Filter, expression);
            }
            // IsStarted stays false when no conditions were added, so an empty filter list leaves
            // the query unfiltered rather than empty.
            if (expression.IsStarted)
            {
                // Expand inlines nested predicate invocations so the query provider receives a
                // single expression it can translate.
                query = query.Where((System.Linq.Expressions.Expression<Func<T, bool>>)expression.Expand());
            }

            query = Sort(_searchQuery, query, runningModifiedOn);
            return query;
        }
        public static IQueryable<T> Sort<T>(this DocumentQuery _searchQuery, IQueryable<T> _currentQuery, DateTime? runningModifiedOn) where T : class, IDocument
        {
            IQueryable<T> _query;
            _query = _currentQuery;

            if ((_searchQuery.SortBy == null || _searchQuery.SortBy.Count() == 0))
            {
                // With no sort fields, rows are ordered newest first by PublishedOn or
                // DatePayment, whichever the query's DateType picks.
                _query = _query.DynamicOrderByDateTypeDescending(_searchQuery.DateType, ob => ob.PublishedOn, ob => ob.DatePayment);
            }
            else
            {
                // The counter marks whether an ordering already exists. The first field must call
                // OrderBy, and later fields call ThenBy, which needs the IOrderedQueryable
                // produced by that first call.
                int count = 0;
                _searchQuery.SortBy.ForEach(sortField =>
                {
                    if (count == 0)
                    {
                        if (sortField.name.Contains("."))
                        {
                            // A dotted name indexes two levels deep: for example, "Customer.Name"
                            // sorts by p["Customer"]["Name"].
                            string[] _name = sortField.name.Split('.');
                            _query = sortField.sortOrder == OrderBy.ascending ? _query.DynamicOrderBy(p => p[_name[0]][_name[1]]) : _query.DynamicOrderByDescending(p => p[_name[0]][_name[1]]);
                        }
                        else if (sortField.name.ToLower() == "documentserial")
                        {
                            // "documentserial" is matched case-insensitively. It orders first by
                            // how CreatedOn compares with runningModifiedOn and then by
                            // DocumentSerialNoPrefix, in the requested direction.
                            _query = sortField.sortOrder == OrderBy.ascending
                            ? _query
                            .DynamicOrderBy(o => o.CreatedOn < runningModifiedOn)
                            .DynamicThenBy(o => o.DocumentSerialNoPrefix)
                            : _query
                            .DynamicOrderByDescending(o => o.CreatedOn > runningModifiedOn)
                            .DynamicThenByDescending(o => o.DocumentSerialNoPrefix);

                        }
                        else
                        {
                            _query = sortField.sortOrder == OrderBy.ascending ? _query.DynamicOrderBy(p => p[sortField.name]) : _query.DynamicOrderByDescending(p => p[sortField.name]);
                        }
                    }
                    else
                    {
                        if (sortField.name.Contains("."))
                        {
                            string[] _name = sortField.name.Split('.');
                            // Later fields use the same dotted-name, serial and plain-name cases,
                            // but as secondary orderings.
                            _query = sortField.sortOrder == OrderBy.ascending ? ((IOrderedQueryable<T>)_query).DynamicThenBy(p => p[_name[0]][_name[1]]) : ((IOrderedQueryable<T>)_query).DynamicThenByDescending(p => p[_name[0]][_name[1]]);
                        }
                        else if (sortField.name.ToLower() == "documentserial")
                        {
                            _query = sortField.sortOrder == OrderBy.ascending
                            ? ((IOrderedQueryable<T>)_query)
                            .DynamicThenBy(o => o.CreatedOn < runningModifiedOn)
                            .DynamicThenBy(o => o.DocumentSerialNoPrefix)
                            : ((IOrderedQueryable<T>)_query)
                            .DynamicThenByDescending(o => o.CreatedOn > runningModifiedOn)
                            .DynamicThenByDescending(o => o.DocumentSerialNoPrefix);

                        }
                        else
                        {
                            _query = sortField.sortOrder == OrderBy.ascending ? ((IOrderedQueryable<T>)_query).DynamicThenBy(p => p[sortField.name]) : ((IOrderedQueryable<T>)_query).DynamicThenByDescending(p => p[sortField.name]);
                        }
                    }
                    count++;
                });
            }
            return _query;
        }
    }
}
