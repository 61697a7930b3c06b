/*
 * Tests how DocumentDataHandler<T> lists and saves invoices and receipts on a new database.
 * ListSeed adds the rows that documents point to and builds invoices, F builds an And column
 * filter, and Ids turns a listed page into comma-joined ids so each assertion also checks order.
 * The tests show which documents GetList, GetListAsync, GetListExcludeContact and
 * GetDocumentQueryable return for a company, covering deleted and reset rows, text filters on
 * columns, paging, id sets and sorting by serial.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading;
using Dallanix.Data;
using Dallanix.Data.Handlers;
using Dallanix.Data.Interfaces;
using LinqKit;
using Xunit;

namespace Dallanix.Data.Tests
{
    /// <summary>Rows the list tests stand on: a company with its preferences, one user and one contact.</summary>
    internal static class ListSeed
    {
        /// <summary>
        /// A company with preferences, a user and a contact named Acme are saved in one
        /// SaveChanges, and the company is returned with its generated id.
        /// </summary>
        public static Company Company(InvoicingEntities db)
        {
            var company = db.Company.Add(new Company { NameLocal = "Seed Co", CreatedOn = DateTime.Now });
            db.CompanyPreferences.Add(new CompanyPreferences { Company = company });
            db.User.Add(new User { Email = "u@example.com" });
            db.Contact.Add(new Contact { NameLocal = "Acme", CreatedOn = DateTime.Now, ModifiedOn = DateTime.Now });
            db.SaveChanges();
            return company;
        }

        /// <summary>
        /// ContactId and CreatedBy are fixed at 1, pointing at the contact and user that Company
        /// seeds into a new database. The id also serves as the serial suffix, and every date
        /// except due and payment takes publishedOn.
        /// </summary>
        public static Invoice Invoice(long id, Company company, DateTime publishedOn, DateTime? dueDate = null, DateTime? datePayment = null)
        {
            return new Invoice
            {
                Id = id, CompanyId = company.Id, ContactId = 1, CreatedBy = 1, DocumentId = "IV" + id, DocumentSerial = "IV" + id,
                PublishedOn = publishedOn, DocumentDate = publishedOn, CreatedOn = publishedOn, ModifiedOn = publishedOn, DueDate = dueDate, DatePayment = datePayment,
            };
        }
    }

    public class DocumentDataHandlerTests
    {
        /// <summary>
        /// Each filter built here joins with And, and its value is matched against the column as
        /// text.
        /// </summary>
        static FilterOptions F(string column, string value)
        {
            return new FilterOptions { ColumnName = column, ColumnValue = value, ColumnPredicateOperator = PredicateOperator.And };
        }

        static string Ids(IDocumentList list)
        {
            // Ids are read from Current.Id in list order, so the string shows both membership and
            // sort order.
            return string.Join(",", list.List.Select(m => m.Current.Id));
        }

        // Company A's invoices 1-5 (2 deleted, 3 created by user 2, 4 about a fee), published 1-5 Jan 2024; invoice 6 belongs to company B.
        static Company Invoices(out DocumentDataHandler<Invoice> handler)
        {
            // Seeding uses this context, while the handler gets a new InvoicingEntities, so listed
            // rows come from the database.
            var db = TestServices.NewDatabase();
            var company = ListSeed.Company(db);
            var other = db.Company.Add(new Company { NameLocal = "Other Co", CreatedOn = DateTime.Now });
            db.User.Add(new User { Email = "v@example.com" });
            db.SaveChanges();
            handler = new DocumentDataHandler<Invoice>(new InvoicingEntities());
            // Invoice n is published on n January 2024, so a higher id is newer, and invoice 6
            // goes to the other company.
            var rows = Enumerable.Range(1, 6).Select(n => ListSeed.Invoice(n, n == 6 ? other : company, new DateTime(2024, 1, n))).ToArray();
            foreach (var row in rows)
            {
                row.Remarks = row.Id == 4 ? "fee" : "Rent";
                row.IsDelete = row.Id == 2;
                // Invoice 3 is created by the second seeded user, the one whose address starts
                // with v.
                row.CreatedBy = row.Id == 3 ? 2 : 1;
                row.Charge = row.Id == 5 ? 12.5m : (decimal?)null;
            }
            // Insert writes all six rows, so the count is 6.
            Assert.Equal(6, handler.SaveDocument(CreateUpdateMode.Insert, rows));
            return company;
        }

        [Fact]
        public void GetListPagesTheCompanysLiveDocuments()
        {
            var company = Invoices(out var handler);
            // Rent matches the filter rent, so the match ignores case. Rows 1, 3 and 5 qualify (2
            // is deleted, 4 reads fee, 6 belongs to another company), and page 1 of size 2 holds 5
            // and 3.
            var list = handler.GetList(company, new DocumentQuery { Filter = { F("Remarks", "rent") } }, null, 1, 2);
            Assert.Equal(3, list.Total);
            Assert.Equal("5,3", Ids(list)); // newest first
            // Each listed item carries its Contact, loaded with the row.
            Assert.Equal("Acme", list.List.First().Current.Contact.NameLocal);
            // A nullable decimal column is searched in its text form.
            Assert.Equal("5", Ids(handler.GetList(company, new DocumentQuery { Filter = { F("Charge", "2.5") } })));

            // An update writes the whole row.
            var fee = new InvoicingEntities().Invoice.AsNoTracking().Single(i => i.Id == 4);
            // Invoice 4 is read untracked in its own context and saved through a different
            // handler. Its new remark contains rent, so it now joins the list between 5 and 3.
            fee.Remarks = "rent too";
            Assert.Equal(1, new DocumentDataHandler<Invoice>(new InvoicingEntities()).SaveDocument(CreateUpdateMode.Update, fee));
            Assert.Equal("5,4,3,1", Ids(handler.GetList(company, new DocumentQuery { Filter = { F("Remarks", "rent") } })));
        }

        [Fact]
        public void DeletedRowsShowOnlyWhenTheFilterNamesIsDeleteOrId()
        {
            var company = Invoices(out var handler);
            var ct = CancellationToken.None;
            // By default, deleted invoice 2 and company B's invoice 6 are left out, and the rest
            // are listed newest first.
            Assert.Equal("5,4,3,1", Ids(handler.GetList(company, new DocumentQuery())));
            Assert.Equal("2", Ids(handler.GetList(company, new DocumentQuery { Filter = { F("IsDelete", "true") } })));
            Assert.Equal("2", Ids(handler.GetList(company, new DocumentQuery { Filter = { F("Id", "2") } })));
            // Passing 2 as the third argument leaves only invoice 3, the one whose CreatedBy is 2.
            Assert.Equal("3", Ids(handler.GetList(company, new DocumentQuery(), 2)));
            // The column name isdelete matches IsDelete regardless of case.
            Assert.Equal("2", Ids(handler.GetListAsync(ct, company, new DocumentQuery { Filter = { F("isdelete", "true") } }).Result));
            // The queryable also leaves out deleted rows, and the ids here are sorted by the test
            // rather than by the handler.
            Assert.Equal("5,4,3,1", string.Join(",", handler.GetDocumentQueryable(company).Select(i => i.Id).OrderByDescending(i => i)));
            Assert.Equal("2", string.Join(",", handler.GetDocumentQueryable(company, new DocumentQuery { Filter = { F("IsDelete", "true") } }).Select(i => i.Id)));

            // Without Contact, and deleted rows always hidden.
            var noContact = handler.GetListExcludeContact(company, new DocumentQuery { Filter = { F("IsDelete", "false") } }, null, 2, 3);
            // Page 2 of size 3 over the four live rows 5, 4, 3 and 1 holds only 1, with Contact
            // not loaded.
            Assert.Equal(4, noContact.Total);
            Assert.Equal("1", Ids(noContact));
            Assert.Null(noContact.List.First().Current.Contact);
            // Even an explicit IsDelete true filter returns nothing here.
            Assert.Equal(0, handler.GetListExcludeContact(company, new DocumentQuery { Filter = { F("IsDelete", "true") } }).Total);

            // An id set shows deleted rows, stays in the company, and drops the range and the serial/name filters.
            var query = new DocumentQuery { Range = DataRange.YEAR, Year = 2020, Filter = { F("DocumentSerial", "none"), F("Name", "none") } };
            // The query object passed in is itself changed, so a caller that reuses it afterwards
            // gets CurrentMonth and no filters.
            Assert.Equal("2", Ids(handler.GetList(company, new long[] { 2, 6 }, query)));
            Assert.Equal(DataRange.CurrentMonth, query.Range);
            Assert.Empty(query.Filter);
            // Ids still come back newest first, 2 before 1, with the deleted invoice 2 included.
            Assert.Equal("2,1", Ids(handler.GetListAsync(ct, company, new long[] { 1, 2, 6 }, new DocumentQuery { Filter = { F("Name", "none") } }).Result));
            // The queryable form keeps those filters.
            Assert.Equal("1", string.Join(",", handler.GetDocumentQueryable(company, new long[] { 1, 2 }, new DocumentQuery { Filter = { F("DocumentSerial", "iv1") } }).Select(i => i.Id)));
        }

        [Fact]
        public void ResetReceiptsDropWhenFilteringOnIsDelete()
        {
            var db = TestServices.NewDatabase();
            var company = ListSeed.Company(db);
            // Receipts 1 and 2 are deleted and 3 is live, and only receipt 2 carries a
            // ResetTransactionId.
            for (int n = 1; n <= 3; n++)
                db.Receipt.Add(new Receipt
                {
                    Id = n, CompanyId = company.Id, ContactId = 1, CreatedBy = 1, DocumentId = "RE" + n, DocumentSerial = "RE" + n, PublishedOn = new DateTime(2024, 1, n),
                    IsDelete = n < 3, ResetTransactionId = n == 2 ? 9 : (long?)null,
                });
            db.SaveChanges();
            var handler = new DocumentDataHandler<Receipt>(new InvoicingEntities());
            // Of the two deleted receipts only 1 is listed: the reset receipt 2 is dropped under
            // an IsDelete filter, with or without an id set.
            Assert.Equal("1", Ids(handler.GetList(company, new DocumentQuery { Filter = { F("IsDelete", "true") } })));
            Assert.Equal("1", Ids(handler.GetList(company, new long[] { 1, 2 }, new DocumentQuery { Filter = { F("IsDelete", "true") } })));
            // Filtering by Id still finds the reset receipt.
            Assert.Equal("2", Ids(handler.GetList(company, new DocumentQuery { Filter = { F("Id", "2") } })));
        }

        [Fact]
        public void SortBySerialGroupsByTheRunningNumberChange()
        {
            var db = TestServices.NewDatabase();
            var company = ListSeed.Company(db);
            // Serials 3, 10, 2 created in 2024; serial 1 created in 2015, before the running number changed (2016 by default).
            int[] serial = { 3, 10, 2, 1 };
            for (int n = 1; n <= 4; n++)
            {
                // Invoice 4 is published and created on 4 January 2015, and the others in January
                // 2024.
                var invoice = ListSeed.Invoice(n, company, new DateTime(n == 4 ? 2015 : 2024, 1, n));
                invoice.DocumentSerial = "IV" + serial[n - 1];
                db.Invoice.Add(invoice);
            }
            db.SaveChanges();
            var handler = new DocumentDataHandler<Invoice>(new InvoicingEntities());
            // Every invoice has the contact Acme, so the first sort key ties and the serial
            // decides.
            Func<OrderBy, string> sorted = order => Ids(handler.GetList(company, new DocumentQuery { SortBy = new List<SortOptions>
            {
                new SortOptions { name = "Contact.NameLocal", sortOrder = OrderBy.ascending }, new SortOptions { name = "documentserial", sortOrder = order },
            } }));
            // Ascending gives IV2, IV3, IV10 by number rather than text order, which would put
            // IV10 first, and the 2015 invoice IV1 comes last.
            Assert.Equal("3,1,2,4", sorted(OrderBy.ascending));
            // Descending reverses the 2024 serials to IV10, IV3, IV2 but still keeps the 2015
            // invoice last.
            Assert.Equal("2,1,3,4", sorted(OrderBy.DESC));
        }
    }
}
