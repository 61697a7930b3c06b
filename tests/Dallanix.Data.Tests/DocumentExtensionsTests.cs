/*
 * Checks the extension methods that map entities, view rows and CLR types to DocumentTypes values
 * and back. It also covers the helpers that derive financial action, inventory type,
 * running-number reset dates, serial tails, language-dependent company text, split address lines
 * and a JSON summary shape. Each fact builds plain objects in memory, except
 * ProxiedEntityIsRecognised, which opens a database context to get an Entity Framework proxy.
 * SnapshotTextFollowsUiLanguage sets CultureInfo.CurrentUICulture on the running thread, so each
 * group of its expectations depends on the culture set just before it.
 */
using System;
using System.Globalization;
using Dallanix.Data;
using Dallanix.Data.Exceptions;
using Dallanix.Data.Extensions;
using Dallanix.Data.Models;
using Dallanix.Data.Models.Mongo;
using Xunit;

namespace Dallanix.Data.Tests
{
    public class DocumentExtensionsTests
    {
        [Fact]
        public void DocumentTypeRecognition()
        {
            // An entity is recognised from its own class, while the three view rows that follow
            // carry the type as an int column; for them the call returns whatever value was stored
            // in that column.
            Assert.Equal(DocumentTypes.Invoice, new Invoice().GetDocumentType());
            Assert.Equal(DocumentTypes.Receipt, new OutstandingPaymentsView { DocumentTypes = (int)DocumentTypes.Receipt }.GetDocumentType());
            Assert.Equal(DocumentTypes.CreditNote, new OutstandingInvoicesView { DocumentTypes = (int)DocumentTypes.CreditNote }.GetDocumentType());
            Assert.Equal(DocumentTypes.ExpenseList, new PurchaseTaxDocumentView { DocumentTypes = (int)DocumentTypes.ExpenseList }.GetDocumentType());
            // The overload on Type answers without an instance; for a view type it throws instead,
            // as EveryDocumentEntityRoundTrips checks.
            Assert.Equal(DocumentTypes.WHT, typeof(WithholdingTax).GetDocumentType());
            Assert.Equal(typeof(CashInvoice), DocumentTypes.CashInvoice.GetDocumentEntityType());
            // ExpenseList is payable and CreditNote receivable; Quotation has no inventory type
            // and gets null rather than a default enum value.
            Assert.Equal(FinancialActions.Payable, DocumentTypes.ExpenseList.GetFinancialAction());
            Assert.Equal(FinancialActions.Receivable, DocumentTypes.CreditNote.GetFinancialAction());
            Assert.Equal(InventoryType.PURCHASE, DocumentTypes.Purchase.GetInventoryType());
            Assert.Equal(InventoryType.SALES, DocumentTypes.Invoice.GetInventoryType());
            Assert.Null(DocumentTypes.Quotation.GetInventoryType());

            // The two preference dates differ so the results show which one each type reads:
            // Invoice its own invoice date, Company the general settings date, and Receipt and
            // ExpenseList a fixed moment that ignores both.
            var prefs = new CompanyPreferences { InvoiceRunningNumberModifiedOn = new DateTime(2024, 3, 1), RunningNumberSettingsModifiedOn = new DateTime(2023, 1, 1) };
            Assert.Equal(new DateTime(2024, 3, 1), typeof(Invoice).GetRunningModifiedOn(prefs));
            Assert.Equal(new DateTime(2016, 1, 1, 0, 0, 1), typeof(Receipt).GetRunningModifiedOn(prefs));
            Assert.Equal(new DateTime(2016, 1, 1, 0, 0, 1), typeof(ExpenseList).GetRunningModifiedOn(prefs));
            Assert.Equal(new DateTime(2023, 1, 1), typeof(Company).GetRunningModifiedOn(prefs));
        }

        [Fact]
        public void ViewRowsAnswerThroughTheirInterfaces()
        {
            // The purchase report row's mapped columns, read through IDocument and IPayableDocument.
            IPayableDocument row = new PurchaseTaxReportView { ContactId = 5, InlineVatValue = 7m, InlineDiscountValue = 2m, MethodPayment = 1 };
            // The expected tuple casts 1 to PaymentMethod?, so the interface exposes the stored
            // int column as the nullable enum.
            Assert.Equal((5L, 7m, 2m, (PaymentMethod?)1), (row.ContactId, row.InlineVatValue, row.InlineDiscountValue, row.MethodPayment));
            IPayableDocument expense = new ExpenseReportView { ContactId = 6, InlineVatValue = 1m };
            // InlineDiscountValue is never set on this row and reads through the interface as 0m,
            // not null.
            Assert.Equal((6L, 1m, 0m), (expense.ContactId, expense.InlineVatValue, expense.InlineDiscountValue));

            // Overdue: the due date has passed.
            Assert.Equal((true, false, false), (new OutstandingInvoicesView { DueDate = DateTime.Now.AddDays(-1) }.OverDue,
                new OutstandingInvoicesView { DueDate = DateTime.Now.AddDays(1) }.OverDue, new OutstandingInvoicesView().OverDue));
            // Only a due date a day in the past flips the flag; a due date of the current moment
            // is not overdue, and neither is an unset DueDate on the invoice view.
            Assert.Equal((true, false), (new OutstandingPaymentsView { DueDate = DateTime.Now.AddDays(-1) }.OverDue, new OutstandingPaymentsView { DueDate = DateTime.Now }.OverDue));
        }

        [Fact]
        public void EveryDocumentEntityRoundTrips()
        {
            // Activator.CreateInstance needs a public parameterless constructor on each listed
            // class, and every class must report the same type from its Type as from an instance.
            var entities = new[] { typeof(PurchaseOrder), typeof(Purchase), typeof(Quotation), typeof(BillingNote), typeof(Invoice), typeof(Receipt),
                typeof(WithholdingTax), typeof(ExpenseList), typeof(CreditNote), typeof(DebitNote), typeof(ReceivableInvoice), typeof(CashInvoice) };
            // Only these types are checked in the reverse direction; for the other entity classes,
            // only the type-to-value direction is asserted.
            var mapped = new[] { DocumentTypes.Quotation, DocumentTypes.BillingNote, DocumentTypes.PurchaseOrder, DocumentTypes.Invoice, DocumentTypes.WHT,
                DocumentTypes.ExpenseList, DocumentTypes.ReceivableInvoice, DocumentTypes.CashInvoice };
            foreach (var t in entities)
            {
                var type = t.GetDocumentType();
                Assert.Equal(type, Activator.CreateInstance(t).GetDocumentType());
                // For a mapped type the reverse lookup must give back exactly the class the loop
                // started from, e.g. typeof(Invoice) to Invoice and back to typeof(Invoice).
                if (Array.IndexOf(mapped, type) >= 0) Assert.Equal(t, type.GetDocumentEntityType());
            }
            // Company is not a document, so the call throws FlowDataException whose Code equals
            // the int value of MisUsageOfData.
            Assert.Equal((int)DataExceptionCode.MisUsageOfData, Assert.Throws<FlowDataException>(() => new Company().GetDocumentType()).Code);
            Assert.Throws<FlowDataException>(() => typeof(OutstandingPaymentsView).GetDocumentType());
        }

        [Fact]
        public void ProxiedEntityIsRecognised()
        {
            // With ProxyCreationEnabled, Entity Framework's Create returns a generated subclass in
            // the System.Data.Entity.DynamicProxies namespace, and the type lookup must still see
            // an Invoice through it.
            using (var db = TestServices.NewDatabase())
            {
                db.Configuration.ProxyCreationEnabled = true;
                var invoice = db.Invoice.Create();
                Assert.Equal("System.Data.Entity.DynamicProxies", invoice.GetType().Namespace);
                Assert.Equal(DocumentTypes.Invoice, invoice.GetDocumentType());
            }
        }

        [Fact]
        public void CloneAndUpCastCopiesEveryProperty()
        {
            // The copy must carry string, decimal and int values unchanged into the MongoDocument
            // result.
            var source = new BaseMongoDocument { DocumentSerial = "INV0001", Total = 10m, CompanyNameEn = "Acme", VATRate = 7 };
            MongoDocument copy = source.CloneAndUpCast<MongoDocument>();
            Assert.Equal(("INV0001", 10m, "Acme", 7), (copy.DocumentSerial, copy.Total, copy.CompanyNameEn, copy.VATRate));
        }

        /// <summary>
        /// The tail depends on the running-number type. ByYearMonth and ByYear keep every digit as
        /// one number, giving 2024010007 from IV2024010007. Purchase keeps only the counter after
        /// the year, giving 321 from PU2024000321. An all-zero tail or a serial with no digits
        /// gives 0.
        /// </summary>
        [Theory]
        [InlineData(RunningNumberType.ByYearMonth, "IV2024010007", 2024010007)]
        [InlineData(RunningNumberType.ByYear, "2024000015", 2024000015)]
        [InlineData(RunningNumberType.Purchase, "PU2024000321", 321)]
        [InlineData(RunningNumberType.Purchase, "PU000000", 0)]
        [InlineData(RunningNumberType.Default, "DRAFT", 0)]
        public void SerialNumberTail(RunningNumberType type, string serial, long expected)
        {
            Assert.Equal(expected, type.ToSerialNumber(serial));
        }

        [Fact]
        public void SnapshotTextFollowsUiLanguage()
        {
            // With IsVat and a rate of 7, Total is treated as VAT-inclusive: 107 / 1.07 gives 100.
            // The second document has no IsVat, so its Total of 50 comes back unchanged despite
            // the rate.
            var doc = new MongoDocument
            {
                IsVat = true, VATRate = 7, Total = 107m, CompanyName = "บริษัท", CompanyNameEn = "Acme", CompanyAddress = "ที่อยู่", CompanyAddressEn = "1 Road",
                CompanyAddressLine2 = "บรรทัด2", CompanyAddressLine2En = "Line 2", CompanyAddressLine3 = "บรรทัด3", CompanyAddressLine3En = "Line 3", Branch = "สาขา", BranchEn = " "
            };
            Assert.Equal(100m, doc.GetTotalWithoutVAT());
            Assert.Equal(50m, new MongoDocument { Total = 50m, VATRate = 7 }.GetTotalWithoutVAT());

            // Under en-US the En fields are read, but BranchEn holds only a space and the branch
            // falls back to the Thai value, so blank English text counts as absent.
            CultureInfo.CurrentUICulture = new CultureInfo("en-US");
            Assert.Equal(new[] { "Acme", "1 Road", "Line 2", "Line 3", "สาขา" },
                new[] { doc.GetCompanyName(), doc.GetCompanyAddressLine1(), doc.GetCompanyAddressLine2(), doc.GetCompanyAddressLine3(), doc.GetCompanyBranch() });
            // Under th-TH every value comes from the fields without the En suffix.
            CultureInfo.CurrentUICulture = new CultureInfo("th-TH");
            Assert.Equal(new[] { "บริษัท", "ที่อยู่", "บรรทัด2", "บรรทัด3", "สาขา" },
                new[] { doc.GetCompanyName(), doc.GetCompanyAddressLine1(), doc.GetCompanyAddressLine2(), doc.GetCompanyAddressLine3(), doc.GetCompanyBranch() });
        }

        [Fact]
        public void AddressesSplitIntoThreeLines()
        {
            // Leftover lines are joined with Environment.NewLine, so the expectations are built
            // with it rather than with a literal newline.
            var nl = Environment.NewLine;
            // The input mixes bare newlines, a blank line and padded text. Empty lines are dropped
            // and each kept line is trimmed, giving A and B. Everything from the third kept line
            // on stays in the third field, joined with NewLine.
            var doc = new MongoDocument { ContactAddress = "A\n\n B \nC\nD" }.SplitAddress();
            Assert.Equal(("A", "B", "C" + nl + "D"), (doc.ContactAddress, doc.ContactAddressLine2, doc.ContactAddressLine3));
            // An empty address also clears the old second and third lines instead of leaving stale
            // values in them.
            doc = new MongoDocument { ContactAddress = "", ContactAddressLine2 = "old", ContactAddressLine3 = "old" }.SplitAddress();
            Assert.Equal(("", ""), (doc.ContactAddressLine2, doc.ContactAddressLine3));
            // An address made only of newlines leaves the second line empty too.
            doc = new MongoDocument { ContactAddress = "\n\n", ContactAddressLine2 = "old" }.SplitAddress();
            Assert.Equal("", doc.ContactAddressLine2);

            // Only the language passed in is split: the local address is trimmed per line into X
            // and Y with an empty string, not null, as its third line, while the foreign text
            // stays whole.
            var company = new Company { AddressLocal = " X" + nl + "Y ", AddressForeign = "P" + nl + "Q" + nl + "R" }.SplitAddress(AddressLanguange.local);
            Assert.Equal(("X", "Y", ""), (company.AddressLocal, company.AddressLocalLine2, company.AddressLocalLine3));
            Assert.Equal("P" + nl + "Q" + nl + "R", company.AddressForeign);
            // The result is not reassigned, so SplitAddress changes the company in place as well
            // as returning it.
            company.SplitAddress(AddressLanguange.foreign);
            Assert.Equal(("P", "Q", "R"), (company.AddressForeign, company.AddressForeignLine2, company.AddressForeignLine3));
            // A blank foreign address gives three empty strings.
            company = new Company { AddressForeign = "  " }.SplitAddress(AddressLanguange.foreign);
            Assert.Equal(("", "", ""), (company.AddressForeign, company.AddressForeignLine2, company.AddressForeignLine3));

            // Contacts follow the same rule: four lines become three, and the last two are joined
            // with NewLine.
            var contact = new Contact { AddressForeign = "1" + nl + "2" + nl + "3" + nl + "4" }.SplitAddress(AddressLanguange.foreign);
            Assert.Equal(("1", "2", "3" + nl + "4"), (contact.AddressForeign, contact.AddressForeignLine2, contact.AddressForeignLine3));
            // A contact with no address yields empty strings, not null, in all three local fields.
            contact = new Contact().SplitAddress(AddressLanguange.local);
            Assert.Equal(("", "", ""), (contact.AddressLocal, contact.AddressLocalLine2, contact.AddressLocalLine3));
        }

        /// <summary>
        /// The exact JSON string fixes property names, their order and default values; the Status
        /// for every listed document type is Awaiting.
        /// </summary>
        [Theory]
        [InlineData(DocumentTypes.Quotation, "Awaiting")]
        [InlineData(DocumentTypes.BillingNote, "Awaiting")]
        [InlineData(DocumentTypes.Invoice, "Awaiting")]
        [InlineData(DocumentTypes.PurchaseOrder, "Awaiting")]
        [InlineData(DocumentTypes.Purchase, "Awaiting")]
        public void JsonDocumentShape(DocumentTypes type, string status)
        {
            var json = Newtonsoft.Json.JsonConvert.SerializeObject(DataExtensions.ToJsonDocument<object>(type));
            Assert.Equal("{\"Id\":0,\"PublishedOn\":\"0001-01-01T00:00:00\",\"InvoiceNumber\":null,\"CustomerName\":null,\"JobDescription\":null,\"Value\":0.0,\"Status\":\"" + status + "\"}", json);
        }
    }
}
