/*
 * Checks the tag and reference extensions against a database seeded with a new company per test.
 * CreateUpdateHashTags parses #tags out of remarks and keeps a document's stored user tags in step
 * with them. AddSystemTags upserts keyed system tags, and AddDocumentReferences stamps a
 * document's references and replaces them. Writes and checks use separate contexts, so each check
 * sees only what was saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dallanix.Data;
using Dallanix.Data.Extensions;
using Xunit;

namespace Dallanix.Data.Tests
{
    public class HashTagTests
    {
        /// <summary>
        /// Returns the Id the database generated, which the tag and reference rows use as their
        /// company.
        /// </summary>
        static long NewCompany()
        {
            using (var db = TestServices.NewDatabase())
            {
                var company = new Company { NameLocal = "Shop", CreatedOn = DateTime.Now };
                db.Company.Add(company);
                db.SaveChanges();
                return company.Id;
            }
        }

        /// <summary>
        /// Reads user tags unless system is set, sorted so that comparisons do not depend on
        /// insertion order.
        /// </summary>
        static List<string> Tags(long documentId, DocumentTypes type, bool system = false)
        {
            using (var db = new InvoicingEntities())
            {
                return db.CompanyTag.Where(t => t.DocumentId == documentId && t.DocumentType == type && t.IsSystemTag == system)
                    .Select(t => t.Tag).OrderBy(t => t).ToList();
            }
        }

        [Fact]
        public void RemarksHashTagsAreStoredAndFollowEdits()
        {
            long companyId = NewCompany();
            // "#Tax" and "#tax" collapse into a single lower-case "tax", "#vat-2024" stops at the
            // hyphen and gives "vat", the Thai word is kept whole, and the bare "#" adds nothing.
            using (var db = new InvoicingEntities())
                "Paid #Tax and #tax, #vat-2024 #ลูกค้า # end".CreateUpdateHashTags(7, DocumentTypes.Invoice, companyId, db);
            Assert.Equal(new[] { "tax", "vat", "ลูกค้า" }, Tags(7, DocumentTypes.Invoice));

            using (var db = new InvoicingEntities())
            {
                "#VAT #new".CreateUpdateHashTags(7, DocumentTypes.Invoice, companyId, db);
                "#other".CreateUpdateHashTags(7, DocumentTypes.Receipt, companyId, db);
            }
            Assert.Equal(new[] { "new", "vat" }, Tags(7, DocumentTypes.Invoice));

            using (var db = new InvoicingEntities())
            {
                ((string)null).CreateUpdateHashTags(7, DocumentTypes.Invoice, companyId, db);
                Assert.Equal(2, Tags(7, DocumentTypes.Invoice).Count);
                "no tags left".CreateUpdateHashTags(7, DocumentTypes.Invoice, companyId, db);
            }
            Assert.Empty(Tags(7, DocumentTypes.Invoice));
            Assert.Equal(new[] { "other" }, Tags(7, DocumentTypes.Receipt));
        }

        [Fact]
        public void SystemTagsReplaceOnlyTheirOwnKeys()
        {
            long companyId = NewCompany();
            var expense = new ExpenseList { Id = 3, CompanyId = companyId };
            using (var db = new InvoicingEntities())
                expense.AddSystemTags(new List<SystemTagsModel> { new SystemTagsModel { Key = "bank", Value = 1 }, new SystemTagsModel { Key = "cash", Value = 2 } }, db);
            using (var db = new InvoicingEntities())
                expense.AddSystemTags(new List<SystemTagsModel> { new SystemTagsModel { Key = "bank", Value = 9 } }, db);

            using (var db = new InvoicingEntities())
            {
                var rows = db.CompanyTag.Where(t => t.DocumentId == 3).OrderBy(t => t.Tag).ToList();
                Assert.Equal(new[] { ("bank", 9L), ("cash", 2L) }, rows.Select(t => (t.Tag, t.ReferenceDocumentId.Value)));
                // The rows take their document type and company from the expense, not from the
                // models.
                Assert.All(rows, t => Assert.True(t.IsSystemTag && t.DocumentType == DocumentTypes.ExpenseList && t.CompanyId == companyId));
            }
        }

        [Fact]
        public void DocumentReferencesAreStampedAndReplaced()
        {
            long companyId = NewCompany();
            using (var db = new InvoicingEntities())
            {
                new List<DocumentReference>
                {
                    // Each stored reference is stamped with the document's id, serial, type and
                    // company, and its Type is set to Normal.
                    new DocumentReference { ReferenceId = 11, ReferenceDocumentType = DocumentTypes.Quotation, ReferenceDocumentSerial = "QT001" },
                    new DocumentReference { ReferenceId = 12, ReferenceDocumentType = DocumentTypes.BillingNote, ReferenceDocumentSerial = "BN001" }
                }.AddDocumentReferences(100, "INV001", DocumentTypes.Invoice, companyId, db);
                new List<DocumentReference> { new DocumentReference { ReferenceId = 11, ReferenceDocumentType = DocumentTypes.Quotation } }
                    .AddDocumentReferences(101, "INV002", DocumentTypes.Invoice, companyId, db);
            }

            List<DocumentReference> stored;
            using (var db = new InvoicingEntities())
                stored = db.DocumentReference.Where(r => r.DocumentId == 100).OrderBy(r => r.ReferenceId).ToList();
            Assert.Equal(2, stored.Count);
            Assert.All(stored, r => Assert.Equal((DocumentTypes.Invoice, "INV001", companyId, DocumentReferenceTypes.Normal), (r.DocumentType, r.DocumentSerial, r.CompanyId, r.Type)));

            // The document's references as loaded, less one: the stored set is replaced.
            using (var db = new InvoicingEntities())
            {
                // stored holds entities loaded by a context that is now disposed. Passing only the
                // first (ReferenceId 11) under a new serial drops 12 and restamps 11.
                stored.Take(1).ToList().AddDocumentReferences(100, "INV001-A", DocumentTypes.Invoice, companyId, db);
                // An empty list leaves document 101's one reference in place, as the count below
                // shows.
                new List<DocumentReference>().AddDocumentReferences(101, "INV002", DocumentTypes.Invoice, companyId, db);
            }
            using (var db = new InvoicingEntities())
            {
                Assert.Equal(new[] { (11L, "INV001-A") }, db.DocumentReference.Where(r => r.DocumentId == 100).Select(r => new { r.ReferenceId, r.DocumentSerial }).ToList().Select(r => (r.ReferenceId, r.DocumentSerial)));
                Assert.Equal(1, db.DocumentReference.Count(r => r.DocumentId == 101));
            }
            // New references, not yet stamped with the document, replace the stored set too.
            using (var db = new InvoicingEntities())
                new List<DocumentReference> { new DocumentReference { ReferenceId = 12, ReferenceDocumentType = DocumentTypes.BillingNote } }
                    .AddDocumentReferences(100, "INV001-B", DocumentTypes.Invoice, companyId, db);
            using (var db = new InvoicingEntities())
                Assert.Equal(new[] { 12L }, db.DocumentReference.Where(r => r.DocumentId == 100).Select(r => r.ReferenceId).ToArray());
        }
    }
}
