/*
 * Entity Framework entity for a credit note. It holds document, totals, VAT, payment, e-tax,
 * foreign-currency and tax-filing fields, and links to the company, contact, creating, approving
 * and sales users, gallery and batch tax filing. The database computes DocumentSerialNoPrefix and
 * VATValue. StatusInt and the three deduction fields are not stored. Apart from the StatusInt
 * getter, the class has no logic.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Dallanix.Data.Interfaces;
using Dallanix.Data.Mongo;
using Dallanix.Data.Interfaces.Document;
namespace Dallanix.Data
{
    
    public class CreditNote : Document, IDocument, IEtaxDocument, IGLDocument, IForeignCurrencyDocument, IPayableDocument, IBatchTaxFilingItem, IPayablePettyCashDocument, IPayableChequePaidDocument, IPayableCreditCardPaidDocument, IPayableOtherChannelDocument
    {
        /// <summary>
        /// Id is the numeric primary key; DocumentId below is a separate, required string
        /// identifier.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        public long Id { get; set; }
        public long CompanyId { get; set; }
        public CreditNoteStatus Status { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }
        public bool Published { get; set; }
        public bool Approved { get; set; }

        public long? ApprovedBy { get; set; }

        public long? ApprovedByClientId { get; set; }

        public string ApprovedImageUrl { get; set; }

        /// <summary>
        /// Required makes DocumentId non-nullable, and validation on save rejects a null or empty
        /// value.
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

        /// <summary>
        /// The database column is named WithHeld while code uses PaymentWithHeld, so raw SQL must
        /// use the column name.
        /// </summary>
        [DefaultValue(0)]
        [Column("WithHeld")]
        public decimal PaymentWithHeld { get; set; }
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
        /// This caps the cheque number at 50 characters in both the column and validation.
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
        public bool IsInlineVat { get; set; }
        public bool IsInlineDiscount { get; set; }
        public DateTime DocumentDate { get; set; }

        /// <summary>
        /// Computed means the database produces the value: Entity Framework leaves it out of
        /// inserts and updates and reads it back after saving, so setting it in code does not
        /// change the row.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public long? DocumentSerialNoPrefix { get; set; }

        /// <summary>
        /// VATValue is also computed by the database, unlike VatAmount further down, which is an
        /// ordinary stored column.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public decimal? VATValue { get; set; }

        public long? ResetTransactionId { get; set; }
        /// <summary>
        /// Each navigation names its key property explicitly. This matters most for the four User
        /// navigations, because convention cannot tell several relationships to the same type
        /// apart.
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
        public decimal SubTotal { get; set; }

        /// <summary>
        /// A null BatchTaxFilingId means the credit note belongs to no batch tax filing; the
        /// navigation below uses this value as its key.
        /// </summary>
        public long? BatchTaxFilingId { get; set; }

        [ForeignKey("BatchTaxFilingId")]
        public virtual BatchTaxFiling BatchTaxFiling { get; set; }

        public string SaleAndPurchaseChannel { get; set; }

        public string PettyCashName { get; set; }
        public long? PettyCashId { get; set; }
        public long? ChequeId { get; set; }
        public long? CreditCardId { get; set; }
        public long? OtherChannelId { get; set; }

        public List<DocumentReference> DocumentReferences { get; set; }

        public List<DocumentReference> ReferencedToMe { get; set; }

        public List<DocumentReference> ReferencedByMe { get; set; }

        public List<Tuple<IDocument, IMongoDocument>> RefDocuments { get; set; }

        /// <summary>
        /// StatusInt has no setter, so Entity Framework does not map it. Each read casts Status
        /// again, so a Status whose underlying value is 2 returns 2.
        /// </summary>
        public int StatusInt {
            get { return  (int)Status ; }
        }

        public bool IsETaxEmailSent { get; set; }

        /// <summary>
        /// DefaultValue(0) is only metadata; a new instance gets the enum's zero value from the
        /// language default, not from this attribute.
        /// </summary>
        [DefaultValue(0)]
        public ETaxEmailStatus ETaxEmailStatus { get; set; }

        public int RefDocumentStatus { get; set; }

        public string RefDocumentStatusString { get; set; }


        public bool IsReCalculate { get; set; }

        public PartialPaymentMethod? PartialPaymentMethod { get; set; }

        public decimal? VatAmount { get; set; }
        public bool IsMigrate { get; set; }
        /// <summary>
        /// Here Reconciled and the bank and remaining-collected fields are stored columns, whereas
        /// DebitNote marks them NotMapped.
        /// </summary>
        public bool Reconciled { get; set; }


        public string BankAccountNumber { get; set; }
        public long? BankAccountId { get; set; }

        public decimal? RemainingCollected { get; set; }

        public RemainingCollectedType? RemainingCollectedType { get; set; }

        /// <summary>
        /// The three deduction fields exist only on the in-memory object and are lost when the
        /// credit note is loaded again from the database.
        /// </summary>
        [NotMapped]
        public decimal? DeductionAmount { get; set; }

        [NotMapped]
        public DeductionType? PaymentDeductionType { get; set; }

        [NotMapped]
        public DeductionType? DocumentDeductionType { get; set; }
    }
}
