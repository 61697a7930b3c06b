/*
 * Defines the purchase document as an EF6 entity that also implements the payable, ledger,
 * foreign-currency, supplier-invoice, tax-filing and payment-channel interfaces, so one object can
 * serve each of those code paths. Status and the payment fields (Collected, Outstanding,
 * PaymentWithHeld, the cheque, transfer and channel ids) sit beside the VAT and total breakdowns.
 * Two members are computed by the database, three marked NotMapped are never stored, and the
 * reference lists carry related documents on the object.
 */
using Dallanix.Data.Interfaces;
using Dallanix.Data.Interfaces.Document;
using Dallanix.Data.Mongo;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;

namespace Dallanix.Data
{
    public class Purchase : Document, IPayableDocument, IGLDocument, IForeignCurrencyDocument, Interfaces.IHasSupplierInvoice, IBatchTaxFilingItem, IPayablePettyCashDocument, IPayableChequePaidDocument, IPayableCreditCardPaidDocument, IPayableOtherChannelDocument
    {
        public bool Approved { get; set; }

        public long? ApprovedBy { get; set; }

        /// <summary>
        /// Virtual navigations let EF6 lazy-loading proxies fetch the row on first access;
        /// ForeignKey names the id property that holds the stored link.
        /// </summary>
        [ForeignKey("ApprovedBy")]
        public virtual User ApprovedByUser { get; set; }

        public string ApprovedImageUrl { get; set; }

        [StringLength(255)]
        public string BankAccountNumber { get; set; }

        public int? BankId { get; set; }

        public decimal? Charge { get; set; }

        /// <summary>
        /// The int.MaxValue length is effectively unbounded, unlike the
        /// 255-character string columns.
        /// </summary>
        [StringLength(Int32.MaxValue)]
        public string CheckBankId { get; set; }

        public DateTime? CheckDatePaid { get; set; }

        [StringLength(255)]
        public string CheckNumber { get; set; }

        /// <summary>
        /// DefaultValue is component-model metadata that EF6 does not turn into a column default; a
        /// new Purchase starts at the decimal default of 0 anyway.
        /// </summary>
        [DefaultValue(0)]
        public decimal Collected { get; set; }

        [ForeignKey("CompanyId")]
        public virtual Company Company { get; set; }

        public long CompanyId { get; set; }

        [ForeignKey("ContactId")]
        public virtual Contact Contact { get; set; }

        public long ContactId { get; set; }

        public long CreatedBy { get; set; }

        [ForeignKey("CreatedBy")]
        public virtual User CreatedByUser { get; set; }

        public DateTime CreatedOn { get; set; }

        public DateTime? DatePayment { get; set; }

        public DateTime DocumentDate { get; set; }

        public string DocumentId { get; set; }

        public string DocumentSerial { get; set; }

        /// <summary>
        /// Computed means EF never writes this value on insert or update and reads it back from the
        /// database after saving, so assigning it in code does not change the stored row.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public long? DocumentSerialNoPrefix { get; set; }

        public DateTime? DueDate { get; set; }

        public DateTime? ExpectedDate { get; set; }

        [ForeignKey("GalleryId")]
        public virtual Gallery Gallery { get; set; }

        public long? GalleryId { get; set; }

        /// <summary>
        /// Id has no Key attribute here; EF treats a property named Id as the key by convention.
        /// </summary>
        public long Id { get; set; }

        public string InternalNotes { get; set; }

        public bool IsDelete { get; set; }

        public bool IsInlineDiscount { get; set; }

        public bool IsInlineVat { get; set; }

        public bool IsVatInclusive { get; set; }

        public PaymentMethod? MethodPayment { get; set; }

        public DateTime ModifiedOn { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Required on a non-nullable decimal cannot fail, since the value is never null; an
        /// Outstanding of 0 passes.
        /// </summary>
        [Required]
        [DefaultValue(0)]
        public decimal Outstanding { get; set; }

        public bool Published { get; set; }

        public DateTime PublishedOn { get; set; }

        [DefaultValue("0")]
        public bool Reconciled { get; set; }

        public string Remarks { get; set; }

        public long? ResetTransactionId { get; set; }

        public decimal RoundingAdjustment { get; set; }

        public PurchaseStatus Status { get; set; }

        public decimal? Tax { get; set; }

        [StringLength(Int32.MaxValue)]
        public string TransferBankId { get; set; }

        public long? BankAccountId { get; set; }

        public decimal Value { get; set; }

        public int VatRate { get; set; }

        /// <summary>
        /// Like DocumentSerialNoPrefix, this value is filled in by the database and ignored when
        /// saving.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public decimal? VATValue { get; set; }

        /// <summary>
        /// Column maps this property to the WithHeld column, so renaming the property leaves the
        /// stored column name unchanged.
        /// </summary>
        [DefaultValue(0)]
        [Column("WithHeld")]
        public decimal PaymentWithHeld { get; set; }

        public int? Withholding { get; set; }

        public decimal InlineVatValue { get; set; }

        public decimal InlineDiscountValue { get; set; }

        public decimal? RemainingCollected { get; set; }

        public RemainingCollectedType? RemainingCollectedType { get; set; }

        public int RunningNumberType { get; set; }

        public RuleCompileStatus RuleCompileStatus { get; set; }

        public DateTime? RunningModifiedOn { get; set; }

        /// <summary>
        /// Foreign Currency
        /// </summary>
        public bool IsForeignCurrency { get; set; }

        public Currency? ForeignCurrency { get; set; }

        public decimal? ExchangeRate { get; set; }

        public decimal? ForeignValue { get; set; }

        /// <summary>
        /// TotalDetail
        /// </summary>
        // ยอดรวมสินค้า/บริการ ที่ได้รับยกเว้นภาษีมูลค่าเพิ่ม
        public decimal ExemptAmount { get; set; }

        // ยอดรวมสินค้า/บริการ ที่ต้องเสียภาษีมูลค่าเพิ่ม 
        public decimal VatableAmount { get; set; }

        // ยอดรวมสินค้า/บริการ หลังหักส่วนลด
        public decimal TotalAfterDiscount { get; set; }

        // ยอดรวมสินค้า/บริการ
        public decimal SubTotal { get; set; }

        public long? BatchTaxFilingId { get; set; }

        [ForeignKey("BatchTaxFilingId")]
        public virtual BatchTaxFiling BatchTaxFiling { get; set; }

        public SupplierInvoiceStatus? SupplierInvoiceStatus { get; set; }

        public string SaleAndPurchaseChannel { get; set; }

        public string PettyCashName { get; set; }

        public long? PettyCashId { get; set; }

        public long? ChequeId { get; set; }

        public long? CreditCardId { get; set; }

        public long? OtherChannelId { get; set; }

        /// <summary>
        /// These lists are not virtual, so lazy loading cannot fill them; code must assign or load
        /// them explicitly.
        /// </summary>
        public List<DocumentReference> DocumentReferences { get; set; }
        public List<DocumentReference> ReferencedToMe { get; set; }
        public List<DocumentReference> ReferencedByMe { get; set; }

        /// <summary>
        /// Each tuple pairs a relational IDocument (Item1) with an IMongoDocument (Item2).
        /// </summary>
        public List<Tuple<IDocument, IMongoDocument>> RefDocuments { get; set; }

        /// <summary>
        /// Being get-only, this is not mapped by EF6; it returns the underlying integer of Status,
        /// so an enum member with value 2 gives 2.
        /// </summary>
        public int StatusInt
        {
            get
            {
                return (int)Status;
            }
        }

        public int RefDocumentStatus { get; set; }

        public string RefDocumentStatusString { get; set; }

        public bool IsReCalculate { get; set; }

        public PartialPaymentMethod? PartialPaymentMethod { get; set; }

        public decimal? VatAmount { get; set; }

        /// <summary>
        /// NotMapped keeps these three deduction members out of the table; their values live only
        /// on the in-memory object and are lost when it is reloaded.
        /// </summary>
        [NotMapped]
        public decimal? DeductionAmount { get; set; }

        [NotMapped]
        public DeductionType? PaymentDeductionType { get; set; }

        [NotMapped]
        public DeductionType? DocumentDeductionType { get; set; }

        public bool IsMigrate { get; set; }

    }
}
