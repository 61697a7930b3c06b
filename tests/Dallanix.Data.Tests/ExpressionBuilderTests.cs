/*
 * Exercises the query extensions on in-memory rows and on seeded database rows. BuildExpression
 * folds FilterOptions lists into a LinqKit predicate, which Run expands and applies. Order sorts
 * by named columns. The date-range builders and the DateType helpers run against rows whose dates
 * sit around the fixed month 3/2023 and around the current clock. The two seeded databases are
 * built lazily, once, and every case that reads them shares them, so tests may only query them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dallanix.Data;
using Dallanix.Data.Extensions;
using LinqKit;
using Xunit;

namespace Dallanix.Data.Tests
{
    public class ExpressionBuilderTests
    {
        /// <summary>
        /// Filters default to And, which is the operator most cases need.
        /// </summary>
        static FilterOptions F(string column, string value, PredicateOperator op = PredicateOperator.And)
        {
            return new FilterOptions { ColumnName = column, ColumnValue = value, ColumnPredicateOperator = op };
        }

        /// <summary>
        /// Returns the matching ids sorted, so the checks do not depend on row order.
        /// </summary>
        static long[] Run<T>(IEnumerable<T> rows, List<FilterOptions> filters, Func<T, long> id)
        {
            // As the callers do: no Where until a condition has started the predicate.
            var predicate = filters.BuildExpression(PredicateBuilder.New<T>(false));
            var query = rows.AsQueryable();
            // A predicate begun from false and never started would match nothing; skipping Where
            // keeps every row, which a list holding only brackets expects. Expand inlines LinqKit
            // invocations so the expression can be cast and run.
            if (predicate.IsStarted)
                query = query.Where((System.Linq.Expressions.Expression<Func<T, bool>>)predicate.Expand());
            return query.Select(id).OrderBy(i => i).ToArray();
        }

        /// <summary>
        /// Row 2 has no Contact and row 3 has no Remarks, so the paths that skip nulls are
        /// exercised.
        /// </summary>
        static readonly Invoice[] Invoices =
        {
            new Invoice { Id = 1, Status = InvoiceStatus.Paid, IsDelete = false, VatRate = 7, ContactId = 10, DocumentSerialNoPrefix = 5, Remarks = "Rent march", Contact = new Contact { NameLocal = "Alpha Co" }, Value = 1250m },
            new Invoice { Id = 2, Status = InvoiceStatus.Awaiting, IsDelete = true, VatRate = 0, ContactId = 10, Remarks = "service FEE", Contact = null },
            new Invoice { Id = 3, Status = InvoiceStatus.Paid, IsDelete = false, VatRate = 7, ContactId = 20, Remarks = null, Contact = new Contact { NameLocal = "beta" } },
        };

        [Fact]
        public void FilterRowsWithBracketGroupsThenOrder()
        {
            // Status = Paid And (Remarks ~ "rent" Or Contact.NameLocal ~ "BETA"), sorted by ContactId desc then Id.
            var filters = new List<FilterOptions>
            {
                F("Status", "paid"),
                F("bracketstart", null), F("Remarks", "rent", PredicateOperator.Or), F("Contact.NameLocal", "BETA", PredicateOperator.Or), F("bracketend", null),
            };
            // Row 1 passes through its remarks and row 3 through its contact name. Row 2 is
            // Awaiting, so it fails the status test.
            Assert.Equal(new long[] { 1, 3 }, Run(Invoices, filters, i => i.Id));

            var sorted = Invoices.AsQueryable().Order(new List<SortOptions>
            {
                new SortOptions { name = "ContactId", sortOrder = OrderBy.DESC }, new SortOptions { name = "Id", sortOrder = OrderBy.ascending },
            });
            // ContactId 20 puts row 3 first. Rows 1 and 2 tie on 10 and fall back to ascending Id.
            Assert.Equal(new long[] { 3, 1, 2 }, sorted.Select(i => i.Id).ToArray());
        }

        /// <summary>
        /// Each case gives a column, a value and the ids it should keep. Value 125 keeps row 1
        /// because the text of 1250 contains it. "co" matches "Alpha Co" whatever its case.
        /// </summary>
        [Theory]
        [InlineData("Status", "3", "1,3")]                 // enum by number
        [InlineData("IsDelete", "true", "2")]              // bool exact
        [InlineData("VatRate", "7", "1,3")]                // int exact
        [InlineData("ContactId", "20", "3")]               // long exact
        [InlineData("DocumentSerialNoPrefix", null, "2,3")] // long? null
        [InlineData("Value", "125", "1")]                   // other value type: its text
        [InlineData("Contact.NameLocal", "co", "1")]       // dotted: null parent skipped
        [InlineData("bracketstart,bracketend", null, "1,2,3")] // an empty group filters nothing
        public void EachColumnKindMatches(string columns, string value, string expected)
        {
            // Each listed column becomes its own filter with the same value, so the bracket case
            // is a start and an end with nothing between them.
            var filters = columns.Split(',').Select(c => F(c, value)).ToList();
            Assert.Equal(expected, string.Join(",", Run(Invoices, filters, i => i.Id)));
        }

        [Fact]
        public void OperatorsJoinInListOrder()
        {
            // A Or B And C = (A Or B) And C
            var filters = new List<FilterOptions> { F("ContactId", "20"), F("IsDelete", "true", PredicateOperator.Or), F("VatRate", "0") };
            // ContactId 20 picks row 3, IsDelete true adds row 2, and VatRate 0 then keeps only
            // row 2.
            Assert.Equal(new long[] { 2 }, Run(Invoices, filters, i => i.Id));
        }

        /// <summary>
        /// Row 1 matches on contact name and row 2 on serial, each without regard to case. Row 3
        /// matches on contact but is a quotation.
        /// </summary>
        static readonly JournalEntry[] Journals =
        {
            new JournalEntry { Id = 1, DocumentType = DocumentTypes.Invoice, ContactName = "acme ltd", DocumentSerial = "JV-001" },
            new JournalEntry { Id = 2, DocumentType = DocumentTypes.Receipt, ContactName = "Other", DocumentSerial = "jv-acme" },
            new JournalEntry { Id = 3, DocumentType = DocumentTypes.Quotation, ContactName = "Acme", DocumentSerial = "JV-003" },
        };

        [Fact]
        public void DocumentTypePairAndContactOrSerialAreOrGroups()
        {
            // Two documenttype rows: either type; contactname + documentserial: either field, case-insensitive.
            var filters = new List<FilterOptions> { F("DocumentType", "Invoice"), F("documenttype", "RECEIPT"), F("contactname", "ACME"), F("documentserial", "acme") };
            // Invoice or Receipt gives rows 1 and 2, and both also match ACME. Row 3's contact
            // matches, yet its type excludes it, so the type group and the contact group are
            // joined with And.
            Assert.Equal(new long[] { 1, 2 }, Run(Journals, filters, j => j.Id));
            // One documenttype row is an ordinary enum match.
            Assert.Equal(new long[] { 3 }, Run(Journals, new List<FilterOptions> { F("DocumentType", "quotation") }, j => j.Id));
        }

        // Row n has date Dates[n-1]: fixed dates, then today, the same month last year, another quarter this year, another day this month.
        static readonly DateTime Now = DateTime.Now;
        /// <summary>
        /// Row 6 falls in this month a year back. Row 7 takes December in the first half of the
        /// year and January in the second, so it always lands in another quarter of this year. Row
        /// 8 takes day 2 when today is the 1st, so it never shares today's date.
        /// </summary>
        static readonly DateTime[] Dates =
        {
            new DateTime(2023, 3, 10), new DateTime(2023, 3, 31, 15, 0, 0), new DateTime(2023, 4, 1), new DateTime(2022, 3, 10),
            new DateTime(Now.Year, Now.Month, Now.Day, 9, 0, 0), new DateTime(Now.Year - 1, Now.Month, 1), new DateTime(Now.Year, Now.Month <= 6 ? 12 : 1, 15),
            new DateTime(Now.Year, Now.Month, Now.Day == 1 ? 2 : 1),
        };
        /// <summary>
        /// Only rows 1, 3 and 4 have a payment date. Row 1's payment falls on the end date at
        /// 08:00.
        /// </summary>
        static readonly DateTime?[] Paid = { new DateTime(2023, 3, 31, 8, 0, 0), null, new DateTime(2023, 3, 15), new DateTime(2022, 3, 11), null, null, null, null };

        /// <summary>
        /// Pulls the rows into memory and sorts their ids, so the string compares sets whatever
        /// order the query returns.
        /// </summary>
        static string Ids<T>(IQueryable<T> q, Func<T, long> id)
        {
            return string.Join(",", q.AsEnumerable().Select(id).OrderBy(i => i));
        }

        /// <summary>
        /// Every case passes month 3, year 2023 and the range 10 to 31 March 2023. MONTH and YEAR
        /// read those numbers, the current and this-period names read the clock, and a name the
        /// builder does not handle leaves all eight rows. The doc and payroll ranges drop row 2 at
        /// 15:00 on the end date, while the journal range keeps it. Likewise, with PublishedOn, row
        /// 1's payment at 08:00 on 31 March falls outside the range.
        /// </summary>
        [Theory]
        [InlineData("doc", DataRange.TODAY, DateType.Default, "5")]
        [InlineData("doc", DataRange.MONTH, DateType.Default, "1,2")]
        [InlineData("doc", DataRange.YEAR, DateType.Default, "1,2,3")]
        [InlineData("doc", DataRange.CURRENT_YEAR, DateType.Default, "5,7,8")]
        [InlineData("doc", DataRange.FROM_UNTIL_DATE, DateType.Default, "1")]
        [InlineData("doc", DataRange.OVERDUE, DateType.Default, "1,4")]
        [InlineData("doc", DataRange.CurrentMonth, DateType.Default, "1,2,3,4,5,6,7,8")]
        [InlineData("doc", DataRange.MONTH, DateType.PublishedOn, "1,3")]       // payment-date predicate
        [InlineData("doc", DataRange.FROM_UNTIL_DATE, DateType.PublishedOn, "3")]
        [InlineData("doc", DataRange.OVERDUE, DateType.PublishedOn, "1")]       // issued by the end date, paid after it began
        [InlineData("doc", DataRange.MONTH, DateType.DueDate, "1,2,3,4,5,6,7,8")] // no predicate for this date type
        [InlineData("journal", DataRange.CurrentMonth, DateType.Default, "5,8")]
        [InlineData("journal", DataRange.ByMonth, DateType.Default, "1,2")]
        [InlineData("journal", DataRange.Quarterly, DateType.Default, "5,8")]
        [InlineData("journal", DataRange.Year, DateType.Default, "1,2,3")]
        [InlineData("journal", DataRange.DateRange, DateType.Default, "1,2")]   // end date takes the whole day
        [InlineData("journal", DataRange.TODAY, DateType.Default, "1,2,3,4,5,6,7,8")]
        [InlineData("payroll", DataRange.THIS_MONTH, DateType.Default, "5,8")]
        [InlineData("payroll", DataRange.MONTH, DateType.Default, "1,2")]
        [InlineData("payroll", DataRange.THIS_YEAR, DateType.Default, "5,7,8")]
        [InlineData("payroll", DataRange.YEAR, DateType.Default, "1,2,3")]
        [InlineData("payroll", DataRange.RANGE, DateType.Default, "1")]
        [InlineData("payroll", DataRange.CurrentMonth, DateType.Default, "1,2,3,4,5,6,7,8")]
        public void DateRangeNamesSelectTheirDates(string builder, DataRange range, DateType dateType, string expected)
        {
            DateTime? start = new DateTime(2023, 3, 10), end = new DateTime(2023, 3, 31);
            var db = RangeRows.Value;
            string actual;
            if (builder == "doc")
                actual = Ids(db.Invoice.BuildDateRangeExpression(range, dateType, 3, 2023, start, end), i => i.Id);
            else if (builder == "journal")
                actual = Ids(db.JournalEntry.BuildJournalEntryDateRangeExpression(range, dateType, 3, 2023, start, end), i => i.Id);
            else
                actual = Ids(db.Payroll.BuildPayrollDateRangeExpression(range, dateType, 3, 2023, start, end), i => i.Id);
            Assert.Equal(expected, actual);
        }

        // The builders' queries run through EF on the stand-in: 8 invoices, journal entries and payrolls dated Dates[n - 1].
        static readonly Lazy<InvoicingEntities> RangeRows = new Lazy<InvoicingEntities>(() =>
        {
            var db = TestServices.NewDatabase();
            var company = ListSeed.Company(db);
            for (int n = 1; n <= 8; n++)
            {
                // The Ids are set explicitly, so each row's id is its Dates index plus one.
                db.Invoice.Add(ListSeed.Invoice(n, company, Dates[n - 1], null, Paid[n - 1]));
                db.JournalEntry.Add(new JournalEntry { Id = n, CompanyId = company.Id, CreatedBy = 1, ModifiedBy = 1, DocumentDate = Dates[n - 1] });
                db.Payroll.Add(new Payroll { Id = n, CompanyId = company.Id, CreatedBy = 1, ModifiedBy = 1, EndDate = Dates[n - 1] });
            }
            db.SaveChanges();
            // A fresh context tracks none of the seeded entities, so queries read the stored rows.
            return new InvoicingEntities();
        });

        // DateType, as the range builders and DocumentQueryExtensions.Sort use it, through EF on the stand-in. Invoice 1: published 3 Jan, due 1 Feb, unpaid; 2: 1 Jan, due 1 Mar, paid 20 Jan; 3: 2 Jan, no due date, paid 10 Jan.
        static readonly Lazy<InvoicingEntities> DateTypeRows = new Lazy<InvoicingEntities>(() =>
        {
            var db = TestServices.NewDatabase();
            var company = ListSeed.Company(db);
            db.Invoice.Add(ListSeed.Invoice(1, company, new DateTime(2024, 1, 3), new DateTime(2024, 2, 1)));
            db.Invoice.Add(ListSeed.Invoice(2, company, new DateTime(2024, 1, 1), new DateTime(2024, 3, 1), new DateTime(2024, 1, 20)));
            db.Invoice.Add(ListSeed.Invoice(3, company, new DateTime(2024, 1, 2), null, new DateTime(2024, 1, 10)));
            db.SaveChanges();
            return new InvoicingEntities();
        });

        /// <summary>
        /// Default keeps invoices 1 (3 Jan) and 3 (2 Jan) and orders by publish date, giving 2,3,1.
        /// PublishedOn keeps the paid invoices 2 and 3 and sorts the unpaid 1 first, then 10 Jan,
        /// then 20 Jan. DueDate keeps 1 and 2 and puts 3, which has no due date, first. So the
        /// ascending order puts nulls first.
        /// </summary>
        [Theory]
        [InlineData(DateType.Default, "1,3", "2,3,1")]     // default predicate and key: PublishedOn
        [InlineData(DateType.PublishedOn, "2,3", "1,3,2")] // second: DatePayment
        [InlineData(DateType.DueDate, "1,2", "3,1,2")]     // third: DueDate
        [InlineData(DateType.TransferDate, "2", "2,3,1")]  // fourth predicate; ordering has no key for it and takes the default
        public void EachDateTypePicksItsPredicateAndKey(DateType dateType, string where, string order)
        {
            IQueryable<Invoice> invoices = DateTypeRows.Value.Invoice;
            var from = new DateTime(2024, 1, 2);
            Func<IQueryable<Invoice>, string> ids = q => string.Join(",", q.Select(i => i.Id));
            // Flips a descending result so it can be compared with the ascending expectation; this
            // holds only because no two keys tie.
            Func<IQueryable<Invoice>, string> reversed = q => string.Join(",", q.Select(i => i.Id).AsEnumerable().Reverse());

            Assert.Equal(where, ids(invoices.WhereDateType(dateType, i => i.PublishedOn >= from, i => i.DatePayment != null, i => i.DueDate != null, i => i.Id == 2)));
            Assert.Equal(where, ids(invoices.DynamicWhereDateType(dateType, ob => ob.PublishedOn >= from, ob => ob.DatePayment != null, ob => ob.DueDate != null, ob => ob.Id == 2)));
            // PublishedOn is cast to DateTime? so that all three key selectors share one type.
            Assert.Equal(order, ids(invoices.OrderByDateType(dateType, i => (DateTime?)i.PublishedOn, i => i.DatePayment, i => i.DueDate)));
            Assert.Equal(order, reversed(invoices.OrderByDateTypeDescending(dateType, i => (DateTime?)i.PublishedOn, i => i.DatePayment, i => i.DueDate)));
            Func<dynamic, dynamic> k1 = ob => ob.PublishedOn, k2 = ob => ob.DatePayment, k3 = ob => ob.DueDate;
            Assert.Equal(order, ids((IQueryable<Invoice>)invoices.DynamicOrderByDateType(dateType, k1, k2, k3)));
            Assert.Equal(order, reversed(invoices.DynamicOrderByDateTypeDescending(dateType, k1, k2, k3)));
            // A date type whose predicate is not given leaves the query unfiltered.
            if (dateType != DateType.Default)
            {
                // Default is skipped because the predicate it applies is the first one, which is
                // false here.
                Assert.Equal(3, invoices.WhereDateType(dateType, i => false, null, null, null).Count());
                Assert.Equal(3, invoices.DynamicWhereDateType(dateType, ob => false).Count());
            }
        }
    }
}
