/*
 * Entity Framework entity for a debit note. It has the same document, VAT, payment, e-tax,
 * foreign-currency and tax-filing columns as CreditNote, but implements fewer payable interfaces
 * and has no petty cash, cheque, credit card or other-channel ids. It links to the company,
 * contact, several users, gallery and batch tax filing. Apart from the StatusInt getter, it has no
 * logic.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using Dallanix.Data.Mongo;
using Dallanix.Data.Interfaces;
using Dallanix.Data.Interfaces.Document;

namespace Dallanix.Data
{
    public class DebitNote : Document, IDocument, IEtaxDocument , IGLDocument, IForeignCurrencyDocument, IPayableDocument, IBatchTaxFilingItem
    {
        /// <summary>
        /// Id is the numeric primary key, separate from the required string DocumentId.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        public long Id { get; set; }
        public long CompanyId { get; set; }
        public DebitNoteStatus Status { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }
        public bool Published { get; set; }
        public bool Approved { get; set; }

        public long? ApprovedBy { get; set; }

        public long? ApprovedByClientId { get; set; }

        public string ApprovedImageUrl { get; set; }

        /// <summary>
        /// A null or empty DocumentId fails Entity Framework validation on save.
        /// </summary>
        [Required]
        public string DocumentId { get; set; }

        public string DocumentSerial { get; set; }

        public long ContactId { get; set; }
        public long CreatedBy { get; set; }
        public decimal Value { get; set; }

        public decimal Collected { get; set; }

        public decimal Outstanding { get; set; }

        public string Name { get; set; }
        public string Remarks { get; set; }
        public DateTime? DueDate { get; set; }
        public DateTime? ExpectedDate { get; set; }
        public DateTime? BillingDate { get; set; }
        public string ReceiptSerial { get; set; }
        public string ReceiptDocumentId { get; set; }

        public DateTime? ReceiptIssueDate { get; set; }

        public int? Withholding { get; set; }
        public decimal? Charge { get; set; }
        public DateTime? DatePayment { get; set; }
        /// <summary>
        /// This attribute limits cheque numbers to 50 characters.
        /// </summary>
        [StringLength(50)]
        public string CheckNumber { get; set; }
        public string CheckBankId { get; set; }
        public string TransferBankId { get; set; }
        public decimal? Tax { get; set; }
        public int VatRate { get; set; }
        public PaymentMethod? MethodPayment { get; set; }
        public DateTime? CheckDatePaid { get; set; }
        public DateTime PublishedOn { get; set; }
        public bool IsDelete { get; set; }
        public string InternalNotes { get; set; }
        public long? GalleryId { get; set; }
        public bool IsVatInclusive { get; set; }
        public long? SalesId { get; set; }
        public string SalesName { get; set; }
        public decimal RoundingAdjustment { get; set; }
        public DateTime DocumentDate { get; set; }
        public bool IsInlineVat { get; set; }
        public bool IsInlineDiscount { get; set; }

        /// <summary>
        /// The database fills both computed columns; values set in code are not written and are
        /// replaced by the stored ones after a save.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public long? DocumentSerialNoPrefix { get; set; }

        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public decimal? VATValue { get; set; }

        public long? ResetTransactionId { get; set; }


        /// <summary>
        /// Explicit ForeignKey attributes tie each navigation to its key. The four User navigations
        /// need them because they all point at the same type.
        /// </summary>
        [ForeignKey("ContactId")]
        public virtual Contact Contact { get; set; }
        [ForeignKey("CompanyId")]
        public virtual Company Company { get; set; }
        [ForeignKey("ApprovedByClientId")]

        public virtual User ApprovedByClient { get; set; }
        [ForeignKey("ApprovedBy")]

        public virtual User ApprovedByUser { get; set; }
        [ForeignKey("CreatedBy")]

        public virtual User CreatedByUser { get; set; }
        [ForeignKey("SalesId")]

        public virtual User Sales { get; set; }
        [ForeignKey("GalleryId")]
        public virtual Gallery Gallery { get; set; }

        public decimal InlineVatValue { get; set; }
        public decimal InlineDiscountValue { get; set; }
        public int RunningNumberType { get; set; }
        public RuleCompileStatus RuleCompileStatus { get; set; }
        public DateTime? RunningModifiedOn { get; set; }

        public bool IsForeignCurrency { get; set; }
        public Currency? ForeignCurrency { get; set; }
        public decimal? ExchangeRate { get; set; }
        public decimal? ForeignValue { get; set; }
        public decimal ExemptAmount { get; set; }
        public decimal VatableAmount { get; set; }
        public decimal TotalAfterDiscount { get; set; }

        /// <summary>
        /// Reconciled, the bank, remaining-collected and deduction fields are all NotMapped here,
        /// so none of them survives a round trip to the database. CreditNote stores all of these
        /// except the deduction fields.
        /// </summary>
        [NotMapped]
        public bool Reconciled { get; set; }

        /// <summary>
        /// Code uses PaymentWithHeld but the column is named WithHeld; DefaultValue(0) does not
        /// itself set the property.
        /// </summary>
        [DefaultValue(0)]
        [Column("WithHeld")]
        public decimal PaymentWithHeld { get; set; }

        [NotMapped]
        public string BankAccountNumber { get; set; }

        [NotMapped]
        public long? BankAccountId { get; set; }

        [NotMapped]
        public decimal? RemainingCollected { get; set; }

        [NotMapped]
        public RemainingCollectedType? RemainingCollectedType { get; set; }

        [NotMapped]
        public decimal? DeductionAmount { get; set; }

        [NotMapped]
        public DeductionType? PaymentDeductionType { get; set; }

        [NotMapped]
        public DeductionType? DocumentDeductionType { get; set; }

        public decimal SubTotal { get; set; }

        /// <summary>
        /// A null BatchTaxFilingId leaves the debit note outside any batch tax filing.
        /// </summary>
        public long? BatchTaxFilingId { get; set; }

        [ForeignKey("BatchTaxFilingId")]
        public virtual BatchTaxFiling BatchTaxFiling { get; set; }

        public string SaleAndPurchaseChannel { get; set; }

        public List<DocumentReference> DocumentReferences { get; set; }

        public List<DocumentReference> ReferencedToMe { get; set; }

        public List<DocumentReference> ReferencedByMe { get; set; }

        public List<Tuple<IDocument, IMongoDocument>> RefDocuments { get; set; }

        /// <summary>
        /// StatusInt is read-only and therefore not mapped; each read returns the underlying
        /// integer of Status, so a member with value 3 yields 3.
        /// </summary>
        public int StatusInt
        {
            get { return (int)Status; }
        }

        public bool IsETaxEmailSent { get; set; }

        /// <summary>
        /// As with PaymentWithHeld, this attribute is metadata; a new object still starts at the
        /// enum's zero value by language default.
        /// </summary>
        [DefaultValue(0)]
        public ETaxEmailStatus ETaxEmailStatus { get; set; }

        public int RefDocumentStatus { get; set; }

        public string RefDocumentStatusString { get; set; }


        public bool IsReCalculate { get; set; }

        public PartialPaymentMethod? PartialPaymentMethod { get; set; }

        /// <summary>
        /// VatAmount is an ordinary stored column, separate from the database-computed VATValue.
        /// </summary>
        public decimal? VatAmount { get; set; }
        public bool IsMigrate { get; set; }



    }
}
