/*
 * Defines the purchase order entity, which carries the same kinds of payment, VAT, total and
 * foreign-currency fields as the purchase document. Beyond Document it implements only
 * IPayableDocument and IForeignCurrencyDocument. Its navigations are tagged IgnoreDataMember
 * rather than JsonIgnore. Status is exposed again as an integer through StatusInt, and the
 * deduction members are held only in memory.
 */
using Dallanix.Data.Interfaces;
using Dallanix.Data.Interfaces.Document;
using Dallanix.Data.Mongo;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.Entity.Spatial;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel;

namespace Dallanix.Data
{
    public class PurchaseOrder : Document, IPayableDocument, IForeignCurrencyDocument
    {
        public long Id { get; set; }

        public long ContactId { get; set; }

        public long CompanyId { get; set; }

        public PurchaseOrderStatus Status { get; set; }

        /// <summary>
        /// Required on a non-nullable DateTime never fails, and EF6 does not apply the
        /// CURRENT_TIMESTAMP text in DefaultValue, so an unset date stays DateTime.MinValue.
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

        public bool Published { get; set; }

        public bool Approved { get; set; }

        public long? ApprovedBy { get; set; }

        public string ApprovedImageUrl { get; set; }

        public string DocumentSerial { get; set; }

        public string Remarks { get; set; }

        public string Name { get; set; }

        public decimal Value { get; set; }

        public DateTime? DueDate { get; set; }

        public DateTime? ExpectedDate { get; set; }

        public long CreatedBy { get; set; }

        public string DocumentId { get; set; }

        public bool IsDelete { get; set; }

        public int VatRate { get; set; }

        public string InternalNotes { get; set; }

        public long? GalleryId { get; set; }

        public bool IsVatInclusive { get; set; }

        public decimal RoundingAdjustment { get; set; }

        public PaymentMethod? MethodPayment { get; set; }

        public int? Withholding { get; set; }

        /// <summary>
        /// ดอกเบี้ย
        /// </summary>
        public decimal? Charge { get; set; }

        public DateTime? DatePayment { get; set; }

        [StringLength(255)]
        public string CheckNumber { get; set; }

        /// <summary>
        /// CheckBankId is capped at 50 characters here but is unbounded on Purchase, so a value
        /// copied from a purchase can fail validation on this type.
        /// </summary>
        [StringLength(50)]
        public string CheckBankId { get; set; }

        public DateTime? CheckDatePaid { get; set; }

        [StringLength(255)]
        public string BankAccountNumber { get; set; }

        [StringLength(Int32.MaxValue)]
        public string TransferBankId { get; set; }

        /// <summary>
        /// DefaultValue is only metadata here; the decimal already starts at 0 when a new object is
        /// created.
        /// </summary>
        [DefaultValue(0)]
        public decimal Collected { get; set; }

        [Required]
        [DefaultValue(0)]
        public decimal Outstanding { get; set; }

        /// <summary>
        /// The property is stored in the WithHeld column; the Column attribute keeps that name if
        /// the property is renamed.
        /// </summary>
        [DefaultValue(0)]
        [Column("WithHeld")]
        public decimal PaymentWithHeld { get; set; }

        [DefaultValue("0")]
        public bool Reconciled { get; set; }

        public decimal? Tax { get; set; }

        public bool IsInlineVat { get; set; }

        public bool IsInlineDiscount { get; set; }

        /// <summary>
        /// Both computed members are produced by the database; EF leaves them out of inserts and
        /// updates and refreshes them after saving.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public long? DocumentSerialNoPrefix { get; set; }

        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public decimal? VATValue { get; set; }

        public decimal? RemainingCollected { get; set; }

        public RemainingCollectedType? RemainingCollectedType { get; set; }

        public long? BankAccountId { get; set; }

        public int? BankId { get; set; }

        public long? ResetTransactionId { get; set; }

        /// <summary>
        /// These navigations are virtual for lazy loading and skipped by data-contract
        /// serialization; the stored links are the id properties that ForeignKey names.
        /// </summary>
        [ForeignKey("CompanyId")]
        [IgnoreDataMember]
        public virtual Company Company { get; set; }

        [ForeignKey("ContactId")]
        [IgnoreDataMember]
        public virtual Contact Contact { get; set; }

        [ForeignKey("CreatedBy")]
        [IgnoreDataMember]
        public virtual User CreatedByUser { get; set; }

        [ForeignKey("ApprovedBy")]
        [IgnoreDataMember]
        public virtual User ApprovedByUser { get; set; }

        [ForeignKey("GalleryId")]
        [IgnoreDataMember]
        public virtual Gallery Gallery { get; set; }

        public decimal InlineVatValue { get; set; }

        public decimal InlineDiscountValue { get; set; }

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

        public string SaleAndPurchaseChannel { get; set; }

        /// <summary>
        /// Not virtual, so these reference lists are never lazy-loaded and stay unset until code
        /// fills them.
        /// </summary>
        public List<DocumentReference> DocumentReferences { get; set; }
        public List<DocumentReference> ReferencedToMe { get; set; }
        public List<DocumentReference> ReferencedByMe { get; set; }

        /// <summary>
        /// Pairs each relational document in Item1 with its IMongoDocument counterpart in Item2.
        /// </summary>
        public List<Tuple<IDocument, IMongoDocument>> RefDocuments { get; set; }

        /// <summary>
        /// This has no setter, so EF6 does not map it; it casts Status to its underlying integer
        /// value.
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

        /// <summary>
        /// These NotMapped values are never persisted and are empty again on any freshly loaded
        /// order.
        /// </summary>
        [NotMapped]
        public decimal? DeductionAmount { get; set; }

        [NotMapped]
        public DeductionType? PaymentDeductionType { get; set; }

        [NotMapped]
        public DeductionType? DocumentDeductionType { get; set; }

        public bool IsReCalculate { get; set; }

        public PartialPaymentMethod? PartialPaymentMethod { get; set; }

        public decimal? VatAmount { get; set; }

        public bool IsMigrate { get; set; }

    }
}
