/*
 * Maps a cash invoice document: its status and publish and approve flags, serials, totals with
 * collected and outstanding amounts, payment and VAT details, foreign-currency data, partial
 * originals and links to contact, company, users, gallery and batch tax filing. It extends
 * Document and implements the document interfaces, so the same instance is passed to code that
 * works through IDocument, IPayableDocument, IGLDocument, IForeignCurrencyDocument and the partial
 * and other-channel interfaces. Some values are produced by the database and read back, and
 * StatusInt is derived from Status, so those members are outputs rather than inputs.
 */
using Dallanix.Data.Interfaces;
using Dallanix.Data.Interfaces.Document;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data.Models
{
    public class CashInvoice : Document, IDocument, IPayableDocument, IGLDocument, IForeignCurrencyDocument, IBatchTaxFilingItem, IPartialWithUpdateInventory, IPartialByQuantity, IPayableOtherChannelDocument
    {
        [Key]
        public long Id { get; set; }

        /// <summary>
        /// Required enum; StatusInt at the bottom casts it to int, so the two always agree.
        /// </summary>
        [Required]
        public CashInvoiceStatus Status { get; set; }

        [StringLength(Int32.MaxValue)]
        public string Name { get; set; }

        /// <summary>
        /// The CURRENT_TIMESTAMP defaults on these dates are metadata; a new instance holds
        /// DateTime.MinValue until code sets them, and Required never rejects a non-nullable
        /// DateTime because it cannot be null.
        /// </summary>
        [Required]
        [DefaultValue("CURRENT_TIMESTAMP")]
        public DateTime CreatedOn { get; set; }

        [Required]
        [DefaultValue("CURRENT_TIMESTAMP")]
        public DateTime ModifiedOn { get; set; }

        [Required]
        [DefaultValue("CURRENT_TIMESTAMP")]
        public DateTime PublishedOn { get; set; }

        [Required]
        [DefaultValue("CURRENT_TIMESTAMP")]
        public DateTime DocumentDate { get; set; }

        [Required]
        [DefaultValue("0")]
        public bool Published { get; set; }

        [Required]
        [DefaultValue("0")]
        public bool Approved { get; set; }

        [DefaultValue("0")]
        public bool IsDelete { get; set; }

        [DefaultValue("0")]
        public bool IsVatInclusive { get; set; }

        #region Payment

        [DefaultValue("0")]
        public bool Reconciled { get; set; }

        [StringLength(Int32.MaxValue)]
        public string ApprovedImageUrl { get; set; }

        [Required]
        [StringLength(Int32.MaxValue)]
        public string DocumentId { get; set; }

        /// <summary>
        /// StringLength(50) caps the serial at 50 characters for validation and column size; the
        /// Int32.MaxValue lengths elsewhere set no practical limit.
        /// </summary>
        [Required]
        [StringLength(50)]
        public string DocumentSerial { get; set; }

        /// <summary>
        /// Value, Collected and Outstanding are separate stored columns; this class does not
        /// compute one from the others, so any relation between them is kept by the code that sets
        /// them.
        /// </summary>
        [Required]
        [DefaultValue(0)]
        public decimal Value { get; set; }

        [Required]
        [DefaultValue(0)]
        public decimal Collected { get; set; }

        [Required]
        [DefaultValue(0)]
        public decimal Outstanding { get; set; }

        /// <summary>
        /// The property name differs from the column: it is stored in the WithHeld column.
        /// </summary>
        [DefaultValue(0)]
        [Column("WithHeld")]
        public decimal PaymentWithHeld { get; set; }

        [StringLength(Int32.MaxValue)]
        public string Remarks { get; set; }

        #endregion

        #region Due Document

        public DateTime? DueDate { get; set; }

        public DateTime? ExpectedDate { get; set; }

        public DateTime? BillingDate { get; set; }

        #endregion

        #region Rececipt

        [StringLength(Int32.MaxValue)]
        public string ReceiptSerial { get; set; }

        [StringLength(Int32.MaxValue)]
        public string ReceiptDocumentId { get; set; }

        public DateTime? ReceiptIssueDate { get; set; }

        #endregion

        #region PaymentDetail

        /// <summary>
        /// Payment details are nullable and stay null until set.
        /// </summary>
        public PaymentMethod?  MethodPayment { get; set; }

        public int? Withholding { get; set; }

        public decimal? Charge { get; set; }

        public DateTime? DatePayment { get; set; }

        [StringLength(50)]
        public string CheckNumber { get; set; }

        [StringLength(50)]
        public string CheckBankId { get; set; }

        #endregion

        #region PaymentDetail -> Vat

        public decimal? Tax { get; set; }

        public int VatRate { get; set; }

        public DateTime? CheckDatePaid { get; set; }

        [StringLength(Int32.MaxValue)]
        public string SalesName { get; set; }

        [StringLength(50)]
        public string BankAccountNumber { get; set; }

        [StringLength(Int32.MaxValue)]
        public string TransferBankId { get; set; }

        #endregion

        #region Notes

        [StringLength(Int32.MaxValue)]
        public string InternalNotes { get; set; }

        #endregion

        [Required]
        [DefaultValue(0)]
        public decimal RoundingAdjustment { get; set; }

        [StringLength(Int32.MaxValue)]
        public string DocumentSerialPOS { get; set; }

        #region POS

        public bool IsInlineVat { get; set; }

        public bool IsInlineDiscount { get; set; }

        #endregion

        #region Run Number Format

        /// <summary>
        /// Computed columns: the database fills DocumentSerialNoPrefix and VATValue and EF reads
        /// them back after insert or update, so values assigned here are not saved.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public long? DocumentSerialNoPrefix { get; set; }

        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public decimal? VATValue { get; set; }

        #endregion

        public long? ResetTransactionId { get; set; }
        
        [Required]
        public long CreatedBy { get; set; }

        [Required]
        public long CompanyId { get; set; }

        /// <summary>
        /// ContactId is required and matches the Contact navigation by name; likewise SalesId pairs
        /// with Sales, ApprovedByClientId with ApprovedByClient and GalleryId with Gallery, by the
        /// EF naming convention.
        /// </summary>
        [Required]
        public long ContactId { get; set; }

        public long? ApprovedBy { get; set; }

        public long? ApprovedByClientId { get; set; }

        public long? SalesId { get; set; }

        public long? GalleryId { get; set; }

        public long? BankAccountId { get; set; }

        public virtual Contact Contact { get; set; }

        public virtual Company Company { get; set; }

        public virtual User ApprovedByClient { get; set; }

        public virtual User ApprovedByUser { get; set; }

        public virtual User CreatedByUser { get; set; }

        public virtual User Sales { get; set; }

        public virtual Gallery Gallery { get; set; }

        public decimal InlineVatValue { get; set; }

        public decimal InlineDiscountValue { get; set; }

        #region IDocument

        public RuleCompileStatus RuleCompileStatus { get; set; }

        public decimal? RemainingCollected { get; set; }

        public RemainingCollectedType? RemainingCollectedType { get; set; }

        public int RunningNumberType { get; set; }
        public DateTime? RunningModifiedOn { get; set; }

        /// <summary>
        /// The foreign-currency members are optional values beside the flag; this class does not
        /// tie them to IsForeignCurrency or compute Value from ExchangeRate.
        /// </summary>
        public bool IsForeignCurrency { get; set; }

        public Currency? ForeignCurrency { get; set; }

        public decimal? ExchangeRate { get; set; }

        public decimal? ForeignValue { get; set; }

        public decimal ExemptAmount { get; set; }

        public decimal VatableAmount { get; set; }

        public decimal TotalAfterDiscount { get; set; }

        public decimal? DeductionAmount { get; set; }

        public DeductionType? PaymentDeductionType { get; set; }

        public DeductionType? DocumentDeductionType { get; set; }

        public decimal SubTotal { get; set; }

        public bool? IsPartialWithUpdateInventory { get; set; }

        /// <summary>
        /// Optional link: BatchTaxFilingId is nullable, so an invoice can exist outside any batch
        /// filing; the attribute names that column as the key for this navigation.
        /// </summary>
        [ForeignKey("BatchTaxFilingId")]
        public virtual BatchTaxFiling BatchTaxFiling { get; set; }

        public long? BatchTaxFilingId { get; set; }


        #region OriginalValue
        /// <summary>
        /// Nullable snapshot fields for the partial-document interfaces; each stays null until set.
        /// </summary>
        public decimal? PartialOriginalSubTotal { get; set; }
        public decimal? PartialOriginalDiscountAmount { get; set; }
        public decimal? PartialOriginalDiscount { get; set; }
        public decimal? PartialOriginalDiscountPercentage { get; set; }
        public decimal? PartialOriginalTotalAfterDiscount { get; set; }
        public decimal? PartialOriginalGrandTotal { get; set; }
        #endregion

        #endregion

        #region PayableOtherChannel

        public string SaleAndPurchaseChannel { get; set; }
        /// <summary>
        /// OtherChannelId is a long like OtherChannels.Id, but no navigation or ForeignKey
        /// attribute links them in this class.
        /// </summary>
        public long? OtherChannelId { get; set; }

        #endregion
       
        public List<DocumentReference> DocumentReferences { get; set; }

        public List<DocumentReference> ReferencedToMe { get; set; }

        public List<DocumentReference> ReferencedByMe { get; set; }

        public List<Tuple<IDocument, Dallanix.Data.Mongo.IMongoDocument>> RefDocuments { get; set; }

        /// <summary>
        /// Read-only and computed on each access from Status; with no setter it cannot be assigned,
        /// and EF does not map it as a column.
        /// </summary>
        public int StatusInt { get { return (int)Status; } }

        public int RefDocumentStatus { get; set; }

        public string RefDocumentStatusString { get; set; }

        public bool IsReCalculate { get; set; }

        public PartialPaymentMethod? PartialPaymentMethod { get; set; }

        public decimal? VatAmount { get; set; }

        public bool IsMigrate { get; set; }
    }
}
