/*
 * Turns a SimpleQuery into LINQ operations on an IQueryable and returns the result, either paged
 * or whole. SimpleDataHandler.GetList runs the query's Filter first, then counts and materializes
 * the narrowed sequence. All three filter methods follow the same order: a date-range restriction,
 * then the optional predicate built from the query's Filter entries, then sorting. They differ in
 * which date-range builder they call, and for journal entries in a fixed ordering when sorting by
 * document serial.
 */
using Dallanix.Data.Extensions;
using Dallanix.Data.Interfaces;
using Dallanix.Data.Models.SimpleModel;

using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Linq.Expressions;

using LinqKit;
using PagedList;

namespace Dallanix.Data.Handlers.Documents
{
    public class SimpleDataHandler<T> :
       DataHandler<T>,
       ISimpleDataHandler<T>
       where T : class
    {
        public SimpleDataHandler(IObjectContextAdapter db) : base(db)
        {
        }

        /// <summary>
        /// Total is counted on the filtered query before paging, so it is the full match count and
        /// not the page size; Query holds that same unpaged, filtered query.
        /// </summary>
        public SimpleList<T> GetList(IQueryable<T> _list, SimpleQuery _searchQuery = null, int? pageNumber = null, int? pageSize = null)
        {
            if (_searchQuery != null)
                _list = _searchQuery.Filter(_list);

            var result = new SimpleList<T>();
            result.Query = _list;
            result.Total = _list.Count();
            // CurrentPage falls back to 1 only when pageNumber is missing, and is set even when no
            // paging happens; pageNumber 3 with no pageSize gives CurrentPage 3 and every row.
            result.CurrentPage = pageNumber.HasValue ? pageNumber.Value : 1;
            // Paging needs both values; with pageNumber 2 and pageSize 20, ToPagedList takes rows
            // 21 to 40.
            if (pageNumber.HasValue && pageSize.HasValue)
                result.List = _list.ToPagedList(pageNumber.Value, pageSize.Value);
            else
                result.List = _list.ToList();

            return result;
        }
    }
    public static class SimpleQueryExtensions
    {
        public static IQueryable<TEntity> Filter<TEntity>(this SimpleQuery _searchQuery, IQueryable<TEntity> _currentQuery)
        {
            var query = _currentQuery;
            query = query.BuildDateRangeExpression(_searchQuery.Range, _searchQuery.DateType, _searchQuery.Month, _searchQuery.Year, _searchQuery.StartDate, _searchQuery.EndDate);

            // The seed false is only a placeholder: IsStarted stays false until a term is added,
            // so with no terms no Where is applied, instead of a false predicate that would match
            // nothing.
            var filterExpression = PredicateBuilder.New<TEntity>(false);

            if (_searchQuery.Filter.Count > 0)
            {
                filterExpression = _searchQuery.Filter.BuildExpression(filterExpression);
            }

            if (filterExpression.IsStarted)
                query = query.Where((Expression<Func<TEntity, bool>>)filterExpression.Expand());

            // Sorting comes last so it applies to the already filtered rows; a null SortBy leaves
            // ordering to the provider.
            if (_searchQuery.SortBy != null)
            {
                query = query.Order(_searchQuery.SortBy);
            }

            return query;
        }


        /// <summary>
        /// Same steps as Filter but restricted to JournalEntry types, using the journal-entry date
        /// rules and a dedicated ordering for the documentserial sort key.
        /// </summary>
        public static IQueryable<T> JournalEntryFilter<T>(this SimpleQuery _searchQuery, IQueryable<T> _currentQuery) where T: JournalEntry
        {
            var query = _currentQuery;
            query = query.BuildJournalEntryDateRangeExpression(_searchQuery.Range, _searchQuery.DateType, _searchQuery.Month, _searchQuery.Year, _searchQuery.StartDate, _searchQuery.EndDate);

            var filterExpression = PredicateBuilder.New<JournalEntry>(false);

            if (_searchQuery.Filter.Count > 0)
            {
                filterExpression = _searchQuery.Filter.BuildExpression(filterExpression);
            }

            if (filterExpression.IsStarted)
                query = query.Where((Expression<Func<T, bool>>)(object)filterExpression.Expand());


            if (_searchQuery.SortBy != null)
            {
                // The sort key is matched case-insensitively by lowering it; only the first
                // documentserial entry counts, and when it is ascending or descending the other
                // SortBy entries are not applied.
                var journalSerialSortOptions = _searchQuery.SortBy.Where(c => c.name.ToLower() == "documentserial").FirstOrDefault();
                if (journalSerialSortOptions != null && journalSerialSortOptions.sortOrder == OrderBy.alphabeticalDescending)
                {
                    // Void entries map to 0 and sort before all others; within each group the
                    // serial prefix runs descending, and Id descending breaks ties, so two entries
                    // with equal prefix appear highest Id first.
                    query = query.OrderBy(o => o.Status == JournalEntryStatus.void_ ? 0 : 1)
                    .ThenByDescending(o => o.DocumentSerialNoPrefix)
                    .ThenByDescending(o => o.Id);
                }
                else if (journalSerialSortOptions != null && journalSerialSortOptions.sortOrder == OrderBy.alphabeticalAscending)
                {
                    // Same void-first grouping, but the prefix runs ascending; Id stays descending
                    // for ties.
                    query = query.OrderBy(o => o.Status == JournalEntryStatus.void_ ? 0 : 1)
                    .ThenBy(o => o.DocumentSerialNoPrefix)
                    .ThenByDescending(o => o.Id);
                }
                else
                {
                    // Any other sort order on documentserial, or no documentserial entry at all,
                    // falls back to the generic ordering.
                    query = query.Order(_searchQuery.SortBy);
                }

            }

            return query;
        }

        /// <summary>
        /// Identical to Filter except that the date range uses the payroll-specific builder.
        /// </summary>
        public static IQueryable<TEntity> PayrollFilter<TEntity>(this SimpleQuery _searchQuery, IQueryable<TEntity> _currentQuery) 
        {
            var query = _currentQuery;
            query = query.BuildPayrollDateRangeExpression(_searchQuery.Range, _searchQuery.DateType, _searchQuery.Month, _searchQuery.Year, _searchQuery.StartDate, _searchQuery.EndDate);

            var filterExpression = PredicateBuilder.New<TEntity>(false);

            if (_searchQuery.Filter.Count > 0)
            {
                filterExpression = _searchQuery.Filter.BuildExpression(filterExpression);
            }

            if (filterExpression.IsStarted)
                query = query.Where((Expression<Func<TEntity, bool>>)filterExpression.Expand());

            if (_searchQuery.SortBy != null)
            {
                query = query.Order(_searchQuery.SortBy);
            }

            return query;
        }
    }
}
