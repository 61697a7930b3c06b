/*
 * Filters a query by a date range chosen by _range, passing each case to DynamicWhereDateType as
 * two predicates, one on PublishedOn and one on DatePayment, along with _dateType. The month, year
 * and bound arguments are read only by the cases that need them.
 */
using System;
using System.Linq;
using Dallanix.Data;

namespace Dallanix.Data.Extensions
{
    public static partial class ExpressionBuilderExtensions
    {
        public static IQueryable<T> BuildDateRangeExpression<T>(this IQueryable<T> _query , DataRange _range, DateType _dateType, int _month, int _year, DateTime? _startDate, DateTime? _endDate)
        {
            DateTime endDatePayment;
            // Each case adds one filter, and a range not listed here returns the query unchanged.
            switch (_range)
            {
                case DataRange.TODAY:
                    // Day, month and year are each compared with DateTime.Now, so any time on the
                    // current calendar day matches.
                    _query = _query.DynamicWhereDateType(_dateType, (ob) => ob.PublishedOn.Day == DateTime.Now.Day && ob.PublishedOn.Month == DateTime.Now.Month && ob.PublishedOn.Year == DateTime.Now.Year, (ob) => (ob.DatePayment.HasValue && ob.DatePayment.Value.Day == DateTime.Now.Day) && (ob.DatePayment.HasValue && ob.DatePayment.Value.Month == DateTime.Now.Month) && (ob.DatePayment.HasValue && ob.DatePayment.Value.Year == DateTime.Now.Year));
                    break;
                case DataRange.MONTH:
                    // Uses the _month and _year arguments rather than the current date, and both
                    // must match.
                    _query = _query.DynamicWhereDateType(_dateType, (ob) => ob.PublishedOn.Month == _month && ob.PublishedOn.Year == _year, (ob) => (ob.DatePayment.HasValue && ob.DatePayment.Value.Month == _month) && (ob.DatePayment.HasValue && ob.DatePayment.Value.Year == _year));
                    break;
                case DataRange.YEAR:
                    _query = _query.DynamicWhereDateType(_dateType, (ob) => ob.PublishedOn.Year == _year, (ob) => ob.DatePayment.HasValue && ob.DatePayment.Value.Year == _year);
                    break;
                case DataRange.CURRENT_YEAR:
                    _query = _query.DynamicWhereDateType(_dateType, (ob) => ob.PublishedOn.Year == DateTime.Now.Year, (ob) => ob.DatePayment.HasValue && ob.DatePayment.Value.Year == DateTime.Now.Year);
                    break;
                case DataRange.FROM_UNTIL_DATE:
                    // Both bounds are inclusive and compared with full time of day.
                    _query = _query.DynamicWhereDateType(_dateType, (ob) => ob.PublishedOn >= _startDate && ob.PublishedOn <= _endDate, ((ob) => ob.DatePayment != null && (ob.DatePayment.Value >= _startDate && ob.DatePayment.Value <= _endDate)));
                    break;
                case DataRange.OVERDUE:
                    // Stays the default DateTime when _endDate is absent.
                    endDatePayment = new DateTime();
                    if(_endDate.HasValue)
                    {
                        // Drops the time of day, so an end of 17:30 becomes 00:00 that day and a
                        // payment at any time on the end day counts as after it.
                        endDatePayment = new DateTime(_endDate.Value.Year, _endDate.Value.Month, _endDate.Value.Day, 0, 0, 0);
                    }
                    // An item is overdue when it was published by _endDate and is either unpaid or
                    // paid after the truncated end date.
                    _query = _query.DynamicWhereDateType(_dateType, (ob) => ob.PublishedOn <= _endDate, (ob) => ob.PublishedOn <= _endDate && (!ob.DatePayment.HasValue || (ob.DatePayment.HasValue && ob.DatePayment.Value > endDatePayment)));
                    break;
            }
            return _query;
        }
    }


}
