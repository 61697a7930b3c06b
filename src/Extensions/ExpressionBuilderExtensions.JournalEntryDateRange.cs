/*
 * Narrows a queryable source to a date window picked by the range option, passing
 * DynamicWhereDateType the date type and a predicate on DocumentDate. A range value with no case
 * here returns the query unfiltered.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

namespace Dallanix.Data.Extensions
{
    public static partial class ExpressionBuilderExtensions
    {


        //For Journal Entry Report
        public static IQueryable<T> BuildJournalEntryDateRangeExpression<T>(
            this IQueryable<T> _query,
            DataRange _range,
            DateType _dateType,
            int _month, int _year,
            DateTime? _startDate, DateTime? _endDate)
        {
            switch (_range)
            {
                // The month and year come from the local clock, so _month and _year are ignored
                // here.
                case DataRange.CurrentMonth:
                    //defualt as current month
                    _query = _query.DynamicWhereDateType(_dateType, (ob) =>
                        ob.DocumentDate.Month == DateTime.Now.Month && ob.DocumentDate.Year == DateTime.Now.Year);
                    break;

                case DataRange.ByMonth:

                    _query = _query.DynamicWhereDateType(_dateType, (ob) =>
                        ob.DocumentDate.Month == _month && ob.DocumentDate.Year == _year);

                    break;
                // Integer division groups months into quarters, e.g. month 5 gives (5-1)/3 = 1,
                // shared with months 4 and 6.
                case DataRange.Quarterly:

                    // The current quarter of the current year.
                    _query = _query.DynamicWhereDateType(_dateType, (ob) =>
                        (ob.DocumentDate.Month - 1) / 3 == (DateTime.Now.Month - 1) / 3 && ob.DocumentDate.Year == DateTime.Now.Year);

                    break;
                // Only _year matters here, so _month is ignored.
                case DataRange.Year:
                    _query = _query.DynamicWhereDateType(_dateType, (ob) =>
                        ob.DocumentDate.Year == _year);

                    break;

                case DataRange.DateRange:
                    if(_endDate != null)
                    {
                        // Moving the end to 23:59:59 of its day keeps entries timed later on the
                        // last day inside the range.
                        TimeSpan ts = new TimeSpan(23, 59, 59);
                        _endDate = _endDate.Value.Date + ts;
                    }
                    _query = _query.DynamicWhereDateType(_dateType, (ob) =>
                        ob.DocumentDate >= _startDate && ob.DocumentDate <= _endDate);
                    break;
            }


            return _query;
        }
    }
}
