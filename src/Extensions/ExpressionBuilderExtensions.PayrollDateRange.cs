/*
 * Narrows a queryable to one period by handing DynamicWhereDateType the date type and a predicate
 * on each element's EndDate. Fixed periods match the current or given month and year, while RANGE
 * keeps end dates between two bounds.
 */
namespace Dallanix.Data.Extensions
{
    using System;
    using System.Linq;

    public static partial class ExpressionBuilderExtensions
    {
        /// <summary>
        /// Only the arguments the chosen range reads matter: _month and _year serve MONTH and YEAR,
        /// and the two dates serve RANGE.
        /// </summary>
        public static IQueryable<T> BuildPayrollDateRangeExpression<T>(this IQueryable<T> _query, DataRange _range, DateType _dateType, int _month, int _year, DateTime? _startDate, DateTime? _endDate)
        {
            switch (_range)
            {
                case DataRange.THIS_MONTH:
                    _query = _query.DynamicWhereDateType(_dateType, (ob) =>
                        ob.EndDate.Month == DateTime.Now.Month
                            && ob.EndDate.Year == DateTime.Now.Year
                    );
                    break;
                // Month and year must both match, so _month 2 keeps only February end dates of
                // _year.
                case DataRange.MONTH:
                    _query = _query.DynamicWhereDateType(_dateType, (ob) =>
                        ob.EndDate.Month == _month
                            && ob.EndDate.Year == _year
                    );
                    break;
                case DataRange.THIS_YEAR:
                    _query = _query.DynamicWhereDateType(_dateType, (ob) =>
                        ob.EndDate.Year == DateTime.Now.Year
                    );
                    break;
                case DataRange.YEAR:
                    _query = _query.DynamicWhereDateType(_dateType, (ob) =>
                        ob.EndDate.Year == _year
                    );
                    break;
                // Both bounds are inclusive, and both dates need values here.
                case DataRange.RANGE:
                    _query = _query.DynamicWhereDateType(_dateType, (ob) =>
                        ob.EndDate >= _startDate.Value &&
                            ob.EndDate <= _endDate.Value
                    );
                    break;
            }

            // A range value with no case returns the query unfiltered.
            return _query;
        }
    }
}
