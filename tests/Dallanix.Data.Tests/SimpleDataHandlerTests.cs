/*
 * Checks SimpleQuery filtering, sorting and paging over SQL entities seeded into a fresh database
 * from TestServices.NewDatabase. Each test seeds rows through one InvoicingEntities, saves them,
 * then queries through a new context, which reads the same database because NewDatabase wrote its
 * connection string to the DBConnection setting. The first test drives SimpleDataHandler.GetList
 * with a month range, a bracketed Or group and a descending sort. The second calls the
 * JournalEntryFilter and PayrollFilter extensions with the default range, the serial sort and an
 * inclusive date range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dallanix.Data;
using Dallanix.Data.Handlers.Documents;
using LinqKit;
using Xunit;

namespace Dallanix.Data.Tests
{
    public class SimpleDataHandlerTests
    {
        /// <summary>
        /// Builds one filter row; a row with only a column name such as bracketstart or bracketend
        /// opens or closes a group of Or rows, and the operator defaults to And.
        /// </summary>
        static FilterOptions F(string column, string value = null, PredicateOperator op = PredicateOperator.And)
        {
            return new FilterOptions { ColumnName = column, ColumnValue = value, ColumnPredicateOperator = op };
        }

        [Fact]
        public void GetListFiltersSortsAndPages()
        {
            var db = TestServices.NewDatabase();
            var company = ListSeed.Company(db);
            string[] remarks = { "Rent", "service fee", "RENT march", "other", "fee", "rent", "rent" };
            for (int n = 1; n <= 7; n++)
            {
                // Invoices 1 to 6 fall on March 4, 8, 12, 16, 20 and 24; invoice 7 falls in April
                // and drops out of the month range.
                var invoice = ListSeed.Invoice(n, company, n == 7 ? new DateTime(2023, 4, 2) : new DateTime(2023, 3, n * 4));
                invoice.Remarks = remarks[n - 1];
                // Invoice 5 matches fee but is deleted, so the IsDelete row removes it.
                invoice.IsDelete = n == 5;
                db.Invoice.Add(invoice);
            }
            db.SaveChanges();

            var handler = new SimpleDataHandler<Invoice>(new InvoicingEntities());
            // March 2023, (Remarks ~ rent Or Remarks ~ fee) And not deleted, newest first.
            var query = new SimpleQuery
            {
                Range = DataRange.MONTH, Month = 3, Year = 2023,
                Filter = { F("bracketstart"), F("Remarks", "rent", PredicateOperator.Or), F("Remarks", "fee", PredicateOperator.Or), F("bracketend"), F("IsDelete", "false") },
                SortBy = new List<SortOptions> { new SortOptions { name = "PublishedOn", sortOrder = OrderBy.DESC } },
            };
            // Matches are 1 (Rent), 2 (service fee), 3 (RENT march) and 6 (rent), so text matching
            // ignores case and finds substrings; sorted newest first they are 6, 3, 2, 1, and page
            // 2 of size 2 holds 2 and 1.
            var page = handler.GetList(handler.GetQuery(i => i.CompanyId == company.Id), query, 2, 2);
            Assert.Equal(4, page.Total);
            Assert.Equal(2, page.CurrentPage);
            Assert.Equal(new long[] { 2, 1 }, page.List.Select(i => i.Id));

            // Without a page size every match is loaded; without a query nothing is filtered.
            var all = handler.GetList(handler.GetQuery(i => i.CompanyId == company.Id), query, 2);
            Assert.Equal(new long[] { 6, 3, 2, 1 }, all.List.Select(i => i.Id));
            // With only the base query, all seven invoices come back, the April and deleted ones
            // included.
            Assert.Equal(7, handler.GetList(handler.GetQuery(i => true)).List.Count());
        }

        [Fact]
        public void JournalAndPayrollFiltersUseTheirRangesAndSorts()
        {
            var db = TestServices.NewDatabase();
            var company = ListSeed.Company(db);
            DateTime thisMonth = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            // Entry 1 is last year; 2-5 this month with serials JV7, JV9, JV8, JV9 (the database computes the number); entry 4 is void.
            int[] serial = { 1, 7, 9, 8, 9 };
            for (int n = 1; n <= 5; n++)
            {
                db.JournalEntry.Add(new JournalEntry
                {
                    Id = n, CompanyId = company.Id, CreatedBy = 1, ModifiedBy = 1, DocumentSerial = "JV" + serial[n - 1],
                    DocumentDate = n == 1 ? thisMonth.AddYears(-1) : thisMonth, Status = n == 4 ? JournalEntryStatus.void_ : JournalEntryStatus.Approved,
                });
                db.Payroll.Add(new Payroll { Id = n, CompanyId = company.Id, CreatedBy = 1, ModifiedBy = 1, EndDate = new DateTime(2023, n, 28), Status = (PayrollStatus)0 });
            }
            db.SaveChanges();
            var journals = new InvoicingEntities().JournalEntry;

            // The unset range is the current month; the serial sort puts void entries first, then prefix, then Id descending.
            var query = new SimpleQuery { SortBy = new List<SortOptions> { new SortOptions { name = "DocumentSerial", sortOrder = OrderBy.alphabeticalDescending } } };
            // Entry 1 is outside this month; void entry 4 leads, then JV9 entries 5 and 3 by Id
            // descending, then JV7 entry 2.
            Assert.Equal(new long[] { 4, 5, 3, 2 }, query.JournalEntryFilter(journals).Select(j => j.Id));
            query.SortBy[0].sortOrder = OrderBy.alphabeticalAscending;
            // Ascending keeps void entry 4 first, then JV7 entry 2, then JV9 entries 5 and 3.
            Assert.Equal(new long[] { 4, 2, 5, 3 }, query.JournalEntryFilter(journals).Select(j => j.Id));
            query.SortBy[0] = new SortOptions { name = "Id", sortOrder = OrderBy.DESC };
            query.Filter.Add(F("Status", "Approved"));
            // The Status row drops void entry 4 and the Id sort orders the rest 5, 3, 2.
            Assert.Equal(new long[] { 5, 3, 2 }, query.JournalEntryFilter(journals).Select(j => j.Id));

            // Payroll: RANGE matches EndDate inclusively, then the filter rows and the sort.
            var payroll = new SimpleQuery
            {
                Range = DataRange.RANGE, StartDate = new DateTime(2023, 2, 28), EndDate = new DateTime(2023, 4, 28),
                Filter = { F("Id", "2", PredicateOperator.Or), F("Id", "4", PredicateOperator.Or) },
                SortBy = new List<SortOptions> { new SortOptions { name = "EndDate", sortOrder = OrderBy.DESC } },
            };
            // Payrolls end on the 28th of January to May 2023; the range keeps 2, 3 and 4, the Or
            // rows keep 2 and 4, and EndDate descending gives 4, 2.
            Assert.Equal(new long[] { 4, 2 }, payroll.PayrollFilter(new InvoicingEntities().Payroll).Select(p => p.Id));
        }
    }
}
