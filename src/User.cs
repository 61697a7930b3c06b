/*
 * Holds one user's profile columns and, through virtual navigation collections, the rows of other
 * tables that point back at the user. Each sales-side document type (quotation, billing note,
 * receivable invoice, invoice, cash invoice, receipt, debit note, credit note) gets four
 * collections, one per user link. Purchase orders and purchases get only a creator and an approver
 * collection, and payroll adds creator, modifier and detail last-modifier collections.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Dallanix.Data.Models;

namespace Dallanix.Data
{
    /// <summary>
    /// An application user. The collections are the inverse ends of the user links on documents
    /// (creator, approver, approving client, sales person) and payroll, as mapped in
    /// InvoicingEntities.
    /// </summary>
    public class User
    {
        /// <summary>
        /// This long Id is the value that user foreign keys on documents hold, for example
        /// Receipt.CreatedBy, ApprovedBy, ApprovedByClientId and SalesId.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        public long Id { get; set; }

        public string Email { get; set; }

        public string Firstname { get; set; }

        public string Lastname { get; set; }

        public string Mobile { get; set; }

        public string ReferralCode { get; set; }

        /// <summary>
        /// Foreign keys of Culture.User and Culture.User1.
        /// </summary>
        public long? CurrencyForeign { get; set; }

        public long? CurrencyLocal { get; set; }

        public virtual UserPreferences UserPreferences { get; set; }

        /// <summary>
        /// These are the UserClaim rows whose UserId equals this Id. Because this and each
        /// collection below is virtual, EF's proxies can load it on first access when lazy loading
        /// is enabled.
        /// </summary>
        public virtual ICollection<UserClaim> UserClaim { get; set; }
        public virtual ICollection<UserClaimVerification> UserClaimVerification { get; set; }
        public virtual ICollection<CompanyUser> CompanyUser { get; set; }

        /// <summary>
        /// Each of the four collections follows a different user column of Quotation, so one
        /// quotation can sit in several of them for the same user, for example when that user both
        /// created and approved it.
        /// </summary>
        public virtual ICollection<Quotation> QuotationCreatedByUser { get; set; }
        public virtual ICollection<Quotation> QuotationApprovedByClient { get; set; }
        public virtual ICollection<Quotation> QuotationApprovedByUser { get; set; }
        public virtual ICollection<Quotation> QuotationSales { get; set; }

        public virtual ICollection<BillingNote> BillingNoteCreatedByUser { get; set; }
        public virtual ICollection<BillingNote> BillingNoteApprovedByClient { get; set; }
        public virtual ICollection<BillingNote> BillingNoteApprovedByUser { get; set; }
        public virtual ICollection<BillingNote> BillingNoteSales { get; set; }

        public virtual ICollection<ReceivableInvoice> ReceivableInvoiceCreatedByUser { get; set; }
        public virtual ICollection<ReceivableInvoice> ReceivableInvoiceApprovedByClient { get; set; }
        public virtual ICollection<ReceivableInvoice> ReceivableInvoiceApprovedByUser { get; set; }
        public virtual ICollection<ReceivableInvoice> ReceivableInvoiceSales { get; set; }

        public virtual ICollection<Invoice> InvoiceCreatedByUser { get; set; }
        public virtual ICollection<Invoice> InvoiceApprovedByClient { get; set; }
        public virtual ICollection<Invoice> InvoiceApprovedByUser { get; set; }
        public virtual ICollection<Invoice> InvoiceSales { get; set; }

        public virtual ICollection<CashInvoice> CashInvoiceCreatedByUser { get; set; }
        public virtual ICollection<CashInvoice> CashInvoiceApprovedByClient { get; set; }
        public virtual ICollection<CashInvoice> CashInvoiceApprovedByUser { get; set; }
        public virtual ICollection<CashInvoice> CashInvoiceSales { get; set; }

        /// <summary>
        /// These match Receipt's CreatedByUser, ApprovedByClient, ApprovedByUser and Sales.
        /// ApprovedBy, ApprovedByClientId and SalesId are nullable, so a receipt with no approver
        /// or sales person appears only in its creator's ReceiptCreatedByUser.
        /// </summary>
        public virtual ICollection<Receipt> ReceiptCreatedByUser { get; set; }
        public virtual ICollection<Receipt> ReceiptApprovedByClient { get; set; }
        public virtual ICollection<Receipt> ReceiptApprovedByUser { get; set; }
        public virtual ICollection<Receipt> ReceiptSales { get; set; }

        public virtual ICollection<DebitNote> DebitNoteCreatedByUser { get; set; }
        public virtual ICollection<DebitNote> DebitNoteApprovedByClient { get; set; }
        public virtual ICollection<DebitNote> DebitNoteApprovedByUser { get; set; }
        public virtual ICollection<DebitNote> DebitNoteSales { get; set; }

        public virtual ICollection<CreditNote> CreditNoteCreatedByUser { get; set; }
        public virtual ICollection<CreditNote> CreditNoteApprovedByClient { get; set; }
        public virtual ICollection<CreditNote> CreditNoteApprovedByUser { get; set; }
        public virtual ICollection<CreditNote> CreditNoteSales { get; set; }

        /// <summary>
        /// Purchase orders and purchases have no approving-client or sales collections, so only
        /// their creator and approving user link back here.
        /// </summary>
        public virtual ICollection<PurchaseOrder> PurchaseOrderCreatedByUser { get; set; }
        public virtual ICollection<PurchaseOrder> PurchaseOrderApprovedByUser { get; set; }

        public virtual ICollection<Purchase> PurchaseCreatedByUser { get; set; }
        public virtual ICollection<Purchase> PurchaseApprovedByUser { get; set; }

        /// <summary>
        /// Payroll links back twice, through its creator and its modifier, and PayrollDetail links
        /// back once, through its last modifier.
        /// </summary>
        public virtual ICollection<Payroll> PayrollCreatedByUser { get; set; }
        public virtual ICollection<Payroll> PayrollModifiedByUser { get; set; }
        public virtual ICollection<PayrollDetail> PayrollDetailLastModifiedByUser { get; set; }
    }
}
