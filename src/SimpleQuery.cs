using System;
using System.Collections.Generic;

namespace Dallanix.Data
{
    /// <summary>
    /// A list request: a date range, filter rows and sort options, applied by
    /// SimpleQueryExtensions.Filter / JournalEntryFilter / PayrollFilter.
    /// </summary>
    public class SimpleQuery
    {
        /// <summary>
        /// Filter starts empty, since the filter extensions read Filter.Count without a null
        /// check; SortBy stays null until sorting is asked for.
        /// </summary>
        public SimpleQuery()
        {
            Filter = new List<FilterOptions>();
        }

        /// <summary>
        /// Which date-range builder case applies; Month/Year or StartDate/EndDate supply its
        /// values.
        /// </summary>
        public DataRange Range { get; set; }
        public DateType DateType { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public List<FilterOptions> Filter { get; set; }
        public List<SortOptions> SortBy { get; set; }
    }
}
