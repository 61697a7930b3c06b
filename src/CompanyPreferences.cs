/*
 * Entity mapping of one company's document settings, keyed by the company's Id. For most document
 * types it holds the same group of columns: a prefix, a starting number, an optional starting
 * month and year, a time of the last running-number change, and English and Thai titles. A few
 * types carry only part of that group. Global flags set the running-number scheme, templates and
 * print options.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data
{
    /// <summary>
    /// Document settings of one company: running-number scheme, per-document prefixes, starting
    /// numbers and titles, print options. CompanyId is both the key and the foreign key to Company.
    /// </summary>
    public class CompanyPreferences
    {
        [Key]
        [Column(Order = 0)]
        public long CompanyId { get; set; }

        /// <summary>
        /// Program sets ByYearMonth here together with InvoicePrefix "INV" and
        /// InvoiceStartingNumber 1 before asking for an invoice serial.
        /// </summary>
        public RunningNumberType RunningNumberType { get; set; }

        /// <summary>
        /// Set when the running-number settings were last changed.
        /// </summary>
        public DateTime? RunningNumberSettingsModifiedOn { get; set; }

        /// <summary>
        /// Per DocumentSerialMode, Auto numbering behaves differently before the running-number
        /// settings are initiated and may move the document date to the starting month.
        /// </summary>
        public bool SettingsInitiated { get; set; }

        /// <summary>
        /// An enum value chosen per company, not per document type.
        /// </summary>
        public DocumentTemplates DocumentTemplates { get; set; }

        public bool PrintColor { get; set; }

        public bool PrintOneInvoice { get; set; }

        public bool ShowWithHolding { get; set; }

        /// <summary>
        /// Kept as a plain int rather than an enum.
        /// </summary>
        public int BusinessType { get; set; }

        public string EmailMessageTemplate { get; set; }

        /// <summary>
        /// Quotation group. The starting number is a non-nullable int, so a new object that leaves
        /// it unset has 0. The starting month and year are nullable and may be absent.
        /// </summary>
        public string QuotationPrefix { get; set; }
        public int QuotationStartingNumber { get; set; }
        public int? QuotationStartingMonth { get; set; }
        public int? QuotationStartingYear { get; set; }
        public DateTime? QuotationRunningNumberModifiedOn { get; set; }
        public string QuotationTitleEN { get; set; }
        public string QuotationTitleTH { get; set; }

        public string BillingNotePrefix { get; set; }
        public int BillingNoteStartingNumber { get; set; }
        public int? BillingNoteStartingMonth { get; set; }
        public int? BillingNoteStartingYear { get; set; }
        public DateTime? BillingNoteRunningNumberModifiedOn { get; set; }
        public string BillingNoteTitleEN { get; set; }
        public string BillingNoteTitleTH { get; set; }

        /// <summary>
        /// Receivable invoices carry only a prefix and a change time: no starting number, month,
        /// year or titles.
        /// </summary>
        public string ReceivableInvoicePrefix { get; set; }
        public DateTime? ReceivableInvoiceRunningNumberModifiedOn { get; set; }

        public string ReceiptPrefix { get; set; }
        public int ReceiptStartingNumber { get; set; }
        public int? ReceiptStartingMonth { get; set; }
        public int? ReceiptStartingYear { get; set; }
        public DateTime? ReceiptRunningNumberModifiedOn { get; set; }
        public string ReceiptTitleEN { get; set; }
        public string ReceiptTitleTH { get; set; }

        /// <summary>
        /// Invoice group, read by the invoice serial request in Program. For example, prefix "INV"
        /// with starting number 1 is what Program stores.
        /// </summary>
        public string InvoicePrefix { get; set; }
        public int InvoiceStartingNumber { get; set; }
        public int? InvoiceStartingMonth { get; set; }
        public int? InvoiceStartingYear { get; set; }
        public DateTime? InvoiceRunningNumberModifiedOn { get; set; }
        public string InvoiceTitleEN { get; set; }
        public string InvoiceTitleTH { get; set; }

        /// <summary>
        /// Withholding tax, expense and inventory adjustment carry a prefix, starting number, month
        /// and year, but no change time or titles.
        /// </summary>
        public string WithHoldingTaxPrefix { get; set; }
        public int WithHoldingTaxStartingNumber { get; set; }
        public int? WithHoldingTaxStartingMonth { get; set; }
        public int? WithHoldingTaxStartingYear { get; set; }

        public string ExpensePrefix { get; set; }
        public int ExpenseStartingNumber { get; set; }
        public int? ExpenseStartingMonth { get; set; }
        public int? ExpenseStartingYear { get; set; }

        public string AdjustInventoryPrefix { get; set; }
        public int AdjustInventoryStartingNumber { get; set; }
        public int? AdjustInventoryStartingMonth { get; set; }
        public int? AdjustInventoryStartingYear { get; set; }

        /// <summary>
        /// Credit and debit notes, cash invoices, purchase orders and purchases repeat the full
        /// group, titles included.
        /// </summary>
        public string CreditNotePrefix { get; set; }
        public int CreditNoteStartingNumber { get; set; }
        public int? CreditNoteStartingMonth { get; set; }
        public int? CreditNoteStartingYear { get; set; }
        public DateTime? CreditNoteRunningNumberModifiedOn { get; set; }
        public string CreditNoteTitleEN { get; set; }
        public string CreditNoteTitleTH { get; set; }

        public string DebitNotePrefix { get; set; }
        public int DebitNoteStartingNumber { get; set; }
        public int? DebitNoteStartingMonth { get; set; }
        public int? DebitNoteStartingYear { get; set; }
        public DateTime? DebitNoteRunningNumberModifiedOn { get; set; }
        public string DebitNoteTitleEN { get; set; }
        public string DebitNoteTitleTH { get; set; }

        public string CashInvoicePrefix { get; set; }
        public int CashInvoiceStartingNumber { get; set; }
        public int? CashInvoiceStartingMonth { get; set; }
        public int? CashInvoiceStartingYear { get; set; }
        public DateTime? CashInvoiceRunningNumberModifiedOn { get; set; }
        public string CashInvoiceTitleEN { get; set; }
        public string CashInvoiceTitleTH { get; set; }

        public string PurchaseOrderPrefix { get; set; }
        public int PurchaseOrderStartingNumber { get; set; }
        public int? PurchaseOrderStartingMonth { get; set; }
        public int? PurchaseOrderStartingYear { get; set; }
        public DateTime? PurchaseOrderRunningNumberModifiedOn { get; set; }
        public string PurchaseOrderTitleEN { get; set; }
        public string PurchaseOrderTitleTH { get; set; }

        public string PurchasePrefix { get; set; }
        public int PurchaseStartingNumber { get; set; }
        public int? PurchaseStartingMonth { get; set; }
        public int? PurchaseStartingYear { get; set; }
        public DateTime? PurchaseRunningNumberModifiedOn { get; set; }
        public string PurchaseTitleEN { get; set; }
        public string PurchaseTitleTH { get; set; }

        /// <summary>
        /// CompanyId doubles as this foreign key, which makes the link to Company one to one.
        /// </summary>
        [ForeignKey("CompanyId")]
        public virtual Company Company { get; set; }
    }
}
