/*
 * Checks document text built from company preferences, resource files and the current UI culture.
 * This covers titles, print headers with original and copy lines, icon headers, action, report and
 * menu texts, translated statuses, select lists, error messages and print template views.
 * NewCompany builds an in-memory company with fixed English titles. Ui sets
 * CultureInfo.CurrentUICulture on the running thread before texts are read, so each expectation
 * belongs to the culture set just before it.
 */
using System;
using System.Globalization;
using System.Linq;
using Dallanix.Data;
using Dallanix.Data.Exceptions;
using Dallanix.Data.Extensions;
using Dallanix.Data.Resources;
using Xunit;

namespace Dallanix.Data.Tests
{
    public class DocumentTextTests
    {
        /// <summary>
        /// printOne and the English invoice title are the inputs the print-header cases vary; the
        /// Thai invoice title is the one read under th-TH.
        /// </summary>
        static Company NewCompany(CompanyTypeEnum type = CompanyTypeEnum.General, bool printOne = false, string invoiceEn = "Invoice")
        {
            return new Company
            {
                CompanyType = type,
                CompanyPreferences = new CompanyPreferences
                {
                    PrintOneInvoice = printOne, InvoiceTitleEN = invoiceEn, InvoiceTitleTH = "ใบแจ้งหนี้", QuotationTitleEN = "Quotation",
                    ReceiptTitleEN = "Receipt", BillingNoteTitleEN = "Billing note", PurchaseTitleEN = "Purchase", CashInvoiceTitleEN = "Cash invoice"
                }
            };
        }

        /// <summary>
        /// Resource lookups made without an explicit culture read the thread's UI culture set here.
        /// </summary>
        static void Ui(string culture) { CultureInfo.CurrentUICulture = new CultureInfo(culture); }

        [Fact]
        public void TitlesStatusesAndListsComeFromResources()
        {
            Ui("en-US");
            var company = NewCompany();
            // The header takes the title from preferences, and the quotation print header is the
            // span alone, with no original or copy line.
            Assert.Equal("Invoice", company.GetHeaderText(DocumentTypes.Invoice));
            Assert.Equal("<span class=\"invoice-title\">Quotation</span>", company.GetPrintExportHeader(DocumentTypes.Quotation, false));
            // View-port headers put an icon element whose class follows the document type before
            // the action word and the title.
            Assert.Equal("<i class='fl-invoice'></i> Create Invoice", company.GetViewPortHeader(DocumentTypes.Invoice, CreateUpdateMode.Create));
            // Statuses are passed as keys: Awaiting on a purchase order shows as Pending.
            Assert.Equal("Pending", "Awaiting".TranslateStatus(DocumentTypes.PurchaseOrder));
            var statuses = typeof(InvoiceStatus).ToStatusList().ToList();
            // Each item's Value is the enum number as a string and its Text is the resource text
            // for that member.
            Assert.Equal("Invoice delivered", statuses.Single(s => s.Value == ((int)InvoiceStatus.InvoiceDelivered).ToString()).Text);

            var titles = LblInvoice.ResourceManager.ToSelectListItem(CultureType.English);
            // The English title list holds exactly these eight keys, with no DocumentTitle8;
            // OrderBy makes the check independent of resource order.
            Assert.Equal(new[] { "DocumentTitle1", "DocumentTitle2", "DocumentTitle3", "DocumentTitle4", "DocumentTitle5", "DocumentTitle6", "DocumentTitle7", "DocumentTitle9" },
                titles.Select(t => t.AdditionalProperties["data-key"]).OrderBy(k => k));
            var one = titles.Single(t => t.AdditionalProperties["data-key"] == "DocumentTitle1");
            Assert.Equal("Invoice title 1", one.Value);
            // Value is the plain title, while Text adds the receipt suffix for this entry.
            Assert.Equal("Invoice title 1 + Receipt", one.Text);
            // Extra data attributes carry the string true on the entries that have them.
            Assert.Equal("true", titles.Single(t => t.AdditionalProperties["data-key"] == "DocumentTitle3").AdditionalProperties["data-trigger-one-receipt"]);
            Assert.Equal("true", titles.Single(t => t.AdditionalProperties["data-key"] == "DocumentTitle7").AdditionalProperties["data-trigger-use-partialreceipt"]);

            var ex = new FlowDataException(BankExceptionCode.AccountAlreadyExists);
            // The message joins the enum name, a colon and the LblError text; Code is the enum's
            // int value, 5001 for AccountAlreadyExists.
            Assert.Equal("AccountAlreadyExists: " + LblError.AccountAlreadyExists, ex.Message);
            Assert.Equal(5001, ex.Code);
            Assert.StartsWith("NotLoggedIn: ", new FlowDataException(BankExceptionCode.NotLoggedIn).Message);
            Assert.StartsWith("TodayActivityUpdateFailure: ", new FlowDataException(BankExceptionCode.TodayActivityUpdateFailure).Message);
        }

        /// <summary>
        /// Rows give company type, PrintOneInvoice, document type, copy flag and English invoice
        /// title. A General invoice adds the issued-as-a-set note unless PrintOneInvoice is set,
        /// while a Hotel invoice does not. A Restaurant receipt reads Original receipt with the
        /// note unless PrintOneInvoice is set. A slash-separated title gets the small class, and a
        /// cash invoice returns plain text.
        /// </summary>
        [Theory]
        [InlineData(CompanyTypeEnum.General, false, DocumentTypes.Invoice, false, "Invoice", "<span class=\"invoice-title\">Invoice</span><br />Original (document issued as a set)")]
        [InlineData(CompanyTypeEnum.General, false, DocumentTypes.Invoice, true, "A/B/C", "<span class=\"invoice-title small\">A/B/C</span><br />Copy (document issued as a set)")]
        [InlineData(CompanyTypeEnum.Hotel, false, DocumentTypes.Invoice, false, "Invoice", "<span class=\"invoice-title\">Invoice</span><br />Original")]
        [InlineData(CompanyTypeEnum.General, true, DocumentTypes.Invoice, true, "Invoice", "<span class=\"invoice-title\">Invoice</span><br />Copy")]
        [InlineData(CompanyTypeEnum.Restaurant, false, DocumentTypes.Receipt, false, "", "<span class=\"invoice-title\">Receipt</span><br />Original receipt (document issued as a set)")]
        [InlineData(CompanyTypeEnum.Restaurant, true, DocumentTypes.Receipt, false, "", "<span class=\"invoice-title\">Receipt</span><br />Original")]
        [InlineData(CompanyTypeEnum.General, false, DocumentTypes.BillingNote, true, "", "<span class=\"invoice-title\">Billing note</span><br />Copy")]
        [InlineData(CompanyTypeEnum.General, false, DocumentTypes.CashInvoice, false, "", "Cash invoice")]
        public void PrintExportHeaderFollowsCompanyTypeAndPreferences(CompanyTypeEnum type, bool printOne, DocumentTypes docType, bool copy, string invoiceEn, string expected)
        {
            // Under en-GB the resource lookups give the English texts these rows expect.
            Ui("en-GB");
            Assert.Equal(expected, NewCompany(type, printOne, invoiceEn).GetPrintExportHeader(docType, copy));
        }

        [Fact]
        public void TextsFollowTheUiLanguage()
        {
            // A three-part title makes the label truncation and the partial suffix visible in the
            // results.
            var company = NewCompany(invoiceEn: "Invoice/Tax invoice/Receipt");
            Ui("en-US");
            // The static form with no action word gives Create; the string form puts the given
            // word in front of the title.
            Assert.Equal("Create Invoice/Tax invoice/Receipt", DataExtensions.ToActionText(company, DocumentTypes.Invoice));
            Assert.Equal("Edit Invoice/Tax invoice/Receipt", "Edit".ToActionText(company, DocumentTypes.Invoice));
            Assert.Equal("Purchase Report", company.GetReportText(DocumentTypes.Purchase));
            Assert.Equal("Invoice/Tax invoice/Receipt", company.GetNavigationMenuText(DocumentTypes.Invoice));
            // A title with three slash-separated parts is cut after the second part: the full
            // title goes into a title attribute and the shown text ends in three dots. A short
            // title such as Quotation comes back as plain text.
            Assert.Equal("<span title='Invoice/Tax invoice/Receipt'>Invoice/Tax invoice...</span>", company.GetLabelTextAsHTML(DocumentTypes.Invoice));
            Assert.Equal("Quotation", company.GetLabelTextAsHTML(DocumentTypes.Quotation));
            // Both the title attribute and the shown text are HTML-encoded, including the
            // apostrophe as &#39;.
            Assert.Equal("<span title='A&lt;b&gt;/B&#39;s/C'>A&lt;b&gt;/B&#39;s...</span>", NewCompany(invoiceEn: "A<b>/B's/C").GetLabelTextAsHTML(DocumentTypes.Invoice));
            // The partial type appends (Partial) to the invoice title.
            Assert.Equal("Invoice/Tax invoice/Receipt (Partial)", company.GetHeaderText(DocumentTypes.InvoicePartial));
            Assert.Equal("<i class='fl-billingnote'></i> Update Billing note", company.GetViewPortHeader(DocumentTypes.BillingNote, CreateUpdateMode.Update));
            // AddAfterDelete reads as Add, and purchases use the purchase-order icon class.
            Assert.Equal("<i class='fl-purchaseorder'></i> Add Purchase", company.GetViewPortHeader(DocumentTypes.Purchase, CreateUpdateMode.AddAfterDelete));
            // Withholding tax has no header text and gives an empty string.
            Assert.Equal("", company.GetHeaderText(DocumentTypes.WHT));

            Ui("th-TH");
            // Under th-TH the Thai invoice title from preferences is used, and it also appears in
            // the report text.
            Assert.Equal("ใบแจ้งหนี้", company.GetHeaderText(DocumentTypes.Invoice));
            Assert.Equal("รายงานใบแจ้งหนี้", company.GetReportText(DocumentTypes.Invoice));
        }

        [Theory]
        [InlineData(typeof(PurchaseOrderStatus))]
        [InlineData(typeof(PurchaseStatus))]
        [InlineData(typeof(QuotationStatus))]
        [InlineData(typeof(BillingNoteStatus))]
        [InlineData(typeof(InvoiceStatus))]
        [InlineData(typeof(WithholdingTaxStatus))]
        [InlineData(typeof(ReceiptStatus))]
        [InlineData(typeof(CreditNoteStatus))]
        [InlineData(typeof(DebitNoteStatus))]
        public void EveryStatusHasItsText(Type statusType)
        {
            var items = statusType.ToStatusList().ToList();
            // Each enum member must produce one item with non-empty text; the failure message
            // names the enum and the value.
            Assert.Equal(Enum.GetValues(statusType).Length, items.Count);
            Assert.All(items, i => Assert.False(string.IsNullOrEmpty(i.Text), statusType.Name + " " + i.Value));
            // The JSON form must contain an item whose Value is 0, so every listed status enum
            // needs a zero member.
            Assert.Contains("\"Value\":\"0\"", statusType.ToStatusListJSON());
        }

        [Fact]
        public void StatusTranslationPerDocumentType()
        {
            // The same key translates differently per document type; an unknown key gives an empty
            // string rather than throwing.
            Assert.Equal("Partial invoices", "InvoicePartials".TranslateStatus(DocumentTypes.Quotation));
            Assert.Equal("Approved", "Approved".TranslateStatus(DocumentTypes.BillingNote));
            Assert.Equal("Paid", "Paid".TranslateStatus(DocumentTypes.Receipt));
            Assert.Equal("Void", "Void".TranslateStatus(DocumentTypes.CreditNote));
            Assert.Equal("Approved & Processed", "ApprovedAndProcessed".TranslateStatus(DocumentTypes.DebitNote));
            Assert.Equal("", "NoSuchStatus".TranslateStatus(DocumentTypes.Invoice));

            var months = DataExtensions.FullMonthsList.ToList();
            // Values run from 1 to 12 as strings, with the Thai month name as each item's Text.
            Assert.Equal(12, months.Count);
            Assert.Equal(("1", "มกราคม"), (months[0].Value, months[0].Text));
            Assert.Equal(("12", "ธันวาคม"), (months[11].Value, months[11].Text));
        }

        [Fact]
        public void PrivatePersonalAndVatLists()
        {
            var priv = LblInvoice.ResourceManager.ToSelectListItemPrivate(CultureType.Thai);
            // Asked for in Thai, the private list holds five keys ending in _Private, and the
            // third one keeps the one-receipt attribute.
            Assert.Equal(new[] { "DocumentTitle1_Private", "DocumentTitle2_Private", "DocumentTitle3_Private", "DocumentTitle6_Private", "DocumentTitle7_Private" },
                priv.Select(t => t.AdditionalProperties["data-key"]).OrderBy(k => k));
            Assert.True(priv.Single(t => t.AdditionalProperties["data-key"] == "DocumentTitle3_Private").AdditionalProperties.ContainsKey("data-trigger-one-receipt"));
            Assert.Equal("Invoice title 2 (private) + Receipt", priv.Single(t => t.AdditionalProperties["data-key"] == "DocumentTitle2_Private").Text);

            var personal = LblBillingNote.ResourceManager.ToSelectListItemPersonal(CultureType.English);
            Assert.Equal(new[] { "Billing note title 1 (personal)", "Billing note title 2 (personal)" }, personal.Select(t => t.Text).OrderBy(k => k));
            // The personal billing-note list has two items, each with a single additional
            // property.
            Assert.All(personal, t => Assert.Single(t.AdditionalProperties));

            var vat = LblQuotation.ResourceManager.ToSelectListItemVat(CultureType.English);
            // Vat lists return entries keyed by resource name: eight for quotations and nine for
            // invoices, with every key ending in _WithVat or _NoVat for its list.
            Assert.Equal(8, vat.Count);
            var withVat = LblInvoice.ResourceManager.ToSelectListItemVat(CultureType.English).Select(e => (string)e.Key).ToList();
            var noVat = LblInvoice.ResourceManager.ToSelectListItemNoVat(CultureType.English).Select(e => (string)e.Key).ToList();
            Assert.Equal(9, withVat.Count);
            Assert.All(withVat, k => Assert.EndsWith("_WithVat", k));
            Assert.Equal(9, noVat.Count);
            Assert.All(noVat, k => Assert.EndsWith("_NoVat", k));
        }

        /// <summary>
        /// Template_A4 and Template_A5 pick their own views with paper kinds 1 and 11, while the
        /// undefined value 7 falls back to the A4 view with paper kind 9.
        /// </summary>
        [Theory]
        [InlineData(DocumentTemplates.Template_A4, "~/Views/Invoice/_InvoicePage.cshtml", 1)]
        [InlineData(DocumentTemplates.Template_A5, "~/Views/Invoice/_InvoicePageA5.cshtml", 11)]
        [InlineData((DocumentTemplates)7, "~/Views/Invoice/_InvoicePage.cshtml", 9)]
        public void PrintTemplates(DocumentTemplates template, string view, int paperKind)
        {
            var company = new Company { CompanyPreferences = new CompanyPreferences { DocumentTemplates = template } };
            Assert.Equal(view, company.GetDocumentTemplateView());
            Assert.Equal(paperKind, company.GetDocumentTemplatePaperKind());
            // The packing-slip view is the same whatever template the preferences hold.
            Assert.Equal("~/Views/TemplateSheet/_PackingSlipA4.cshtml", company.GetTemplateSheetView());
        }
    }
}
