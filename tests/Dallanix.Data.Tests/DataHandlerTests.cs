/*
 * Tests DataHandler<T> over InvoicingEntities on a new database. Seed adds a company, a user and a
 * contact, and NewInvoice builds an Awaiting invoice. The tests save, read, update and delete
 * through separate contexts, so each check reads what the previous context stored. They check the
 * counts Save returns, which navigations get loaded or written, how AddAfterDelete and Detached
 * behave, and which rows survive a failed save in the handler's own transaction or in a caller's.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dallanix.Data;
using Dallanix.Data.Handlers;
using Dallanix.Data.Models;
using Xunit;

namespace Dallanix.Data.Tests
{
    /// <summary>
    /// DataHandler&lt;T&gt; over InvoicingEntities on a new database with src/Schema/Schema.sql.
    /// </summary>
    public class DataHandlerTests
    {
        /// <summary>
        /// Day has no DateTimeKind, and the first test reads it back from CreatedOn unchanged.
        /// </summary>
        static readonly DateTime Day = new DateTime(2024, 3, 15, 10, 30, 0);

        /// <summary>A company with its preferences, a user (creator of documents) and a contact linked to the company.</summary>
        static (Company company, User user, Contact contact) Seed(InvoicingEntities db)
        {
            var company = new Company { NameLocal = "บริษัท ทดสอบ จำกัด", VATRate = 7, CreatedOn = Day, CompanyPreferences = new CompanyPreferences { QuotationPrefix = "QT", PrintColor = true } };
            // The count is 2 here: the company row and its preferences row.
            Assert.Equal(2, new DataHandler<Company>(db).Save(CreateUpdateMode.Add, company));
            var user = new User { Email = "owner@example.com", UserPreferences = new UserPreferences { Language = "th" } };
            new DataHandler<User>(db).Save(CreateUpdateMode.Add, user);
            // ModifiedBy needs the user's Id, so the user is saved first. The CompanyContacts item
            // links the contact to the company, which is why this save also reports 2.
            var contact = new Contact { NameLocal = "ลูกค้า", CompanyTaxId = "0105551234567", VATRate = 7, IsActive = true, CreatedOn = Day, ModifiedOn = Day, ModifiedBy = user.Id,
                CompanyContact = new List<CompanyContacts> { new CompanyContacts { CompanyId = company.Id } } };
            Assert.Equal(2, new DataHandler<Contact>(db).Save(CreateUpdateMode.Add, contact));
            return (company, user, contact);
        }

        /// <summary>
        /// Each call gets a new GUID as DocumentId. Value and Outstanding start equal, and the due
        /// date is thirty days after Day.
        /// </summary>
        static Invoice NewInvoice(long companyId, long contactId, long userId, string serial, decimal value)
        {
            return new Invoice { CompanyId = companyId, ContactId = contactId, CreatedBy = userId, DocumentId = Guid.NewGuid().ToString(), DocumentSerial = serial,
                Status = InvoiceStatus.Awaiting, Value = value, Outstanding = value, CreatedOn = Day, ModifiedOn = Day, PublishedOn = Day, DocumentDate = Day, DueDate = Day.AddDays(30) };
        }

        [Fact]
        public void SavesFindsUpdatesAndDeletesCompanyContactAndInvoice()
        {
            long companyId, contactId, userId, invoiceId;
            // The ids are kept outside the block because the later contexts, opened after this one
            // is disposed, use them to read the rows back.
            using (var db = TestServices.NewDatabase())
            {
                var seed = Seed(db);
                companyId = seed.company.Id; contactId = seed.contact.Id; userId = seed.user.Id;
                // The value has eight decimal places, and the second context reads it back
                // unchanged.
                var invoice = NewInvoice(companyId, contactId, userId, "IV2024030001", 1234567.12345678m);
                Assert.Equal(1, new DataHandler<Invoice>(db).Save(CreateUpdateMode.Add, invoice));
                invoiceId = invoice.Id;
                Assert.True(companyId > 0 && contactId > 0 && invoiceId > 0);
            }

            using (var db = new InvoicingEntities())
            {
                // The include expression loads the preferences together with the company.
                var company = new DataHandler<Company>(db).Find(c => c.Id == companyId, c => c.CompanyPreferences);
                Assert.Equal("บริษัท ทดสอบ จำกัด", company.NameLocal);
                Assert.Equal(Day, company.CreatedOn);
                Assert.Equal("QT", company.CompanyPreferences.QuotationPrefix);
                Assert.True(company.CompanyPreferences.PrintColor);

                // The three includes load the contact, company and creating user of each invoice
                // in the company, and only one invoice exists.
                var invoices = new DataHandler<Invoice>(db).FindList(i => i.CompanyId == companyId, i => i.Contact, i => i.Company, i => i.CreatedByUser);
                var invoice = Assert.Single(invoices);
                Assert.Equal(1234567.12345678m, invoice.Value);
                Assert.Equal(InvoiceStatus.Awaiting, invoice.Status);
                Assert.Equal(Day.AddDays(30), invoice.DueDate);
                Assert.Equal("ลูกค้า", invoice.Contact.NameLocal);
                Assert.Equal(companyId, invoice.Company.Id);
                Assert.Equal("owner@example.com", invoice.CreatedByUser.Email);
                // Without Include the navigation stays null (lazy loading is off).
                Assert.Null(new DataHandler<Invoice>(db).Find(i => i.Id == invoiceId).Contact);

                // GetQuery takes the same filter and includes as Find, and Single then requires
                // exactly one contact.
                var contact = new DataHandler<Contact>(db).GetQuery(c => c.Id == contactId, c => c.CompanyContact).Single();
                Assert.Equal(companyId, Assert.Single(contact.CompanyContact).CompanyId);
                // ContactView: the contact seen through its company link.
                Assert.Equal("0105551234567", new DataHandler<ContactView>(db).Find(v => v.CompanyId == companyId).CompanyTaxId);

                // Update: the item and the listed navigation are written in full.
                invoice.Contact = null; invoice.Company = null; invoice.CreatedByUser = null;
                // The invoice is marked paid in full: Collected takes the whole value and
                // Outstanding drops to zero, as the third context checks.
                invoice.Status = InvoiceStatus.Paid; invoice.Collected = invoice.Value; invoice.Outstanding = 0;
                // With no navigation listed, the count is 1: the invoice row alone.
                Assert.Equal(1, new DataHandler<Invoice>(db).Save(CreateUpdateMode.Update, invoice));
                // A listed navigation that is null on the item is left out.
                Assert.Equal(1, new DataHandler<Invoice>(db).Save(CreateUpdateMode.Update, new[] { invoice }, i => i.Contact));
                using (var caller = db.Database.BeginTransaction())
                {
                    // This is the same save inside a transaction the caller opened, and it stands
                    // because the caller commits.
                    Assert.Equal(1, new DataHandler<Invoice>(db).Save(CreateUpdateMode.Update, caller.UnderlyingTransaction, new[] { invoice }, i => i.Contact));
                    caller.Commit();
                }
                company.NameLocal = "บริษัท ใหม่ จำกัด"; company.CompanyPreferences.QuotationPrefix = "QO";
                // Listing CompanyPreferences writes it along with the company, so the count is 2
                // and the new prefix QO is read back later.
                Assert.Equal(2, new DataHandler<Company>(db).Save(CreateUpdateMode.Update, new[] { company }, c => c.CompanyPreferences));
            }

            using (var db = new InvoicingEntities())
            {
                var handler = new DataHandler<Invoice>(db);
                // Because this context is fresh, Find returns the values that the updates stored.
                var invoice = handler.Find(i => i.Id == invoiceId);
                Assert.Equal(InvoiceStatus.Paid, invoice.Status);
                Assert.Equal(0m, invoice.Outstanding);
                var company = new DataHandler<Company>(db).Find(c => c.Id == companyId, c => c.CompanyPreferences);
                Assert.Equal(("บริษัท ใหม่ จำกัด", "QO"), (company.NameLocal, company.CompanyPreferences.QuotationPrefix));

                // Delete takes the untracked item read above.
                Assert.Equal(1, handler.Delete(invoice));
                Assert.Null(handler.Find(i => i.Id == invoiceId));
                // FindList with no filter returns every invoice, and none are left after the
                // delete.
                Assert.Empty(handler.FindList());
            }
        }

        [Fact]
        public void AddAfterDeleteInsertsOnlyInTheItemsOverloadAndDetachedDropsChanges()
        {
            using (var db = TestServices.NewDatabase())
            {
                var seed = Seed(db);
                var handler = new DataHandler<Invoice>(db);
                var first = NewInvoice(seed.company.Id, seed.contact.Id, seed.user.Id, "IV1", 100m);
                // On the single-item overload, AddAfterDelete inserts the new invoice and writes
                // one row.
                Assert.Equal(1, handler.Save(CreateUpdateMode.AddAfterDelete, first));

                // The navigation and transaction overloads treat AddAfterDelete as an update of an existing row.
                first.Value = 200m; first.Contact = seed.contact; seed.contact.NameLocal = "ลูกค้า 2";
                // With Contact listed, both the invoice and the renamed contact are written, hence
                // 2.
                Assert.Equal(2, handler.Save(CreateUpdateMode.AddAfterDelete, new[] { first }, i => i.Contact));
                Assert.Equal("ลูกค้า 2", handler.Find(i => i.Id == first.Id, i => i.Contact).Contact.NameLocal);

                // A detached item's later changes are not saved.
                handler.Detached(first);
                first.Value = 300m;
                // The detached invoice is not tracked, so SaveChanges writes nothing and the
                // stored Value stays 200.
                Assert.Equal(0, handler.SaveChanges());
                Assert.Equal(200m, Assert.Single(handler.FindList()).Value);
            }
        }

        [Fact]
        public void SaveRollsBackItsOwnOrTheCallersTransactionOnFailure()
        {
            (Company company, User user, Contact contact) seed;
            // The seed runs in its own context, which is disposed before the transaction checks.
            using (var db = TestServices.NewDatabase())
            {
                seed = Seed(db);
            }
            Invoice Good(string serial) { return NewInvoice(seed.company.Id, seed.contact.Id, seed.user.Id, serial, 10m); }
            // Company 404 is not the seeded company, and the tests expect saving this invoice to
            // throw.
            Invoice Bad() { return NewInvoice(404, seed.contact.Id, seed.user.Id, "BAD", 10m); }

            using (var db = new InvoicingEntities())
            {
                // Own transaction: a failing item leaves none of the batch.
                Assert.ThrowsAny<Exception>(() => new DataHandler<Invoice>(db).Save(CreateUpdateMode.Add, Good("A"), Bad()));
            }
            // Passing caller.UnderlyingTransaction makes the handler write inside the caller's
            // transaction instead of opening its own.
            using (var db = new InvoicingEntities())
            using (var caller = db.Database.BeginTransaction())
            {
                // Caller's transaction: saved rows stand once the caller commits.
                Assert.Equal(1, new DataHandler<Invoice>(db).Save(CreateUpdateMode.Add, caller.UnderlyingTransaction, Good("B")));
                caller.Commit();
            }
            // After the failure, this caller's transaction is disposed without Commit.
            using (var db = new InvoicingEntities())
            using (var caller = db.Database.BeginTransaction())
            {
                // A failure rolls back the caller's earlier work too.
                var handler = new DataHandler<Invoice>(db);
                handler.Save(CreateUpdateMode.Add, caller.UnderlyingTransaction, Good("C"));
                Assert.ThrowsAny<Exception>(() => handler.Save(CreateUpdateMode.Add, caller.UnderlyingTransaction, new[] { Bad() }));
            }
            using (var db = new InvoicingEntities())
            {
                // Only B remains: A was lost with the failed batch, and C with the caller's
                // uncommitted transaction.
                Assert.Equal(new[] { "B" }, new DataHandler<Invoice>(db).FindList().Select(i => i.DocumentSerial));
            }
        }
    }
}
