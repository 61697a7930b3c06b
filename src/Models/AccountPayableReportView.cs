/*
 * Read model of an accounts-payable bill as stored for reports, shaped so document and payment
 * code can handle it through IDocument and IPayableDocument. Properties without NotMapped map to
 * columns by Entity Framework conventions and annotations. NotMapped properties are never loaded
 * or saved, so whoever holds an instance fills them in (references, payment deduction, calculated
 * totals, recalculation flags), and they are gone after a reload. Contact and Gallery are
 * navigation properties that pair with ContactId and GalleryId by naming convention.
 */
using Dallanix.Data.Mongo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Runtime.Serialization;

//ใบวางบิล
//table : InvoiceInReportViews
namespace Dallanix.Data.Models
{
    [DataContract]
    [Serializable]
    public class AccountPayableReportView : IDocument, IPayableDocument
    {
        /// <summary>
        /// Single-column primary key; Order 0 only fixes its position within the key.
        /// </summary>
        [Key, Column(Order = 0)]
        public long Id { get; set; }
        public long CompanyId { get; set; }
        public int Status { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }
        public bool Published { get; set; }
        public bool Approved { get; set; }
        public string DocumentId { get; set; }

        public string DocumentSerial { get; set; }

        public long ContactId { get; set; }
        public long CreatedBy { get; set; }
        /// <summary>
        /// Value, Collected and Outstanding are stored separately and nothing in this class keeps
        /// them in step, so code that records a payment must set each one.
        /// </summary>
        public decimal Value { get; set; }
        public decimal Collected { get; set; }
        public decimal Outstanding { get; set; }
        public string Name { get; set; }
        public decimal WithHeld { get; set; }
        public string Remarks { get; set; }
        public DateTime? DueDate { get; set; }
        public decimal? Tax { get; set; }
        public int VatRate { get; set; }
        public DateTime PublishedOn { get; set; }
        public bool IsDelete { get; set; }
        public string InternalNotes { get; set; }
        public long? GalleryId { get; set; }
        public bool IsVatInclusive { get; set; }
        public decimal RoundingAdjustment { get; set; }
        public DateTime DocumentDate { get; set; }
        public long? DocumentSerialNoPrefix { get; set; }
        public bool IsInlineVat { get; set; }
        public bool IsInlineDiscount { get; set; }
        public decimal? VATValue { get; set; }
        public string NameLocal { get; set; }
        public string CompanyTaxid { get; set; }
        public string Branch { get; set; }
        public string Email { get; set; }
        public int DocumentTypes{ get; set; }
        public decimal InlineVatValue { get; set; }
        public decimal InlineDiscountValue { get; set; }
        public string Reference { get; set; }


        /// <summary>
        /// Navigation properties over ContactId and GalleryId; they are not virtual, so they stay
        /// null unless the query loads them explicitly.
        /// </summary>
        public Contact Contact { get; set; }
        public Gallery Gallery { get; set; }

        public int? Withholding { get; set; }
        public decimal? Charge { get; set; }
        public DateTime? DatePayment { get; set; }
        public string CheckNumber { get; set; }
        public string CheckBankId { get; set; }
        /// <summary>
        /// Payment-entry fields; nullable so a bill with no payment recorded can leave them empty.
        /// </summary>
        public PaymentMethod? MethodPayment { get; set; }
        public DateTime? CheckDatePaid { get; set; }
        public string TransferBankId { get; set; }
        public string BankAccountNumber { get; set; }


        [NotMapped]
        public List<DocumentReference> DocumentReferences { get; set; }
        [NotMapped]
        public List<DocumentReference> ReferencedToMe { get; set; }
        [NotMapped]
        public List<DocumentReference> ReferencedByMe { get; set; }
        /// <summary>
        /// Each tuple pairs an IDocument with an IMongoDocument; filled in by callers, never by the
        /// database.
        /// </summary>
        [NotMapped]
        public List<Tuple<IDocument, IMongoDocument>> RefDocuments { get; set; }

        /// <summary>
        /// Read-only copy of Status as an int; with no setter it is never written back.
        /// </summary>
        [NotMapped]
        public int StatusInt { get { return this.Status; } }
        [NotMapped]
        public int RunningNumberType { get; set; }

        /// <summary>
        /// DefaultValue is only metadata for serializers and designers; the property itself still
        /// starts as false.
        /// </summary>
        [NotMapped]
        [DefaultValue("0")]
        public bool Reconciled { get; set; }

        [NotMapped]
        [DefaultValue(0)]
        public decimal PaymentWithHeld { get; set; }

        [NotMapped]
        public Nullable<long> BankAccountId { get; set; }

        
        /// <summary>
        /// Like every NotMapped member, this is lost on reload and must be set again on each loaded
        /// instance.
        /// </summary>
        [NotMapped]
        public decimal? RemainingCollected { get; set; }
        [NotMapped]
        public RemainingCollectedType? RemainingCollectedType { get; set; }

        //กรณียอดเงินของใบวางบิลมากกว่า เจอบิลเดียว ระบบ default ไปตัดเงิน deduction
        //จะใช้ payment method นี้ ตอน save payment deduction
        [NotMapped]
        public decimal? DeductionAmount { get; set; }
        /// <summary>
        /// A null type means no deduction kind has been chosen; read it together with
        /// DeductionAmount above.
        /// </summary>
        [NotMapped]
        public DeductionType? PaymentDeductionType { get; set; }
        [NotMapped]
        public DeductionType? DocumentDeductionType { get; set; }
        [NotMapped]
        public DateTime? RunningModifiedOn { get; set; }
        /// <summary>
        /// ExemptAmount, VatableAmount, TotalAfterDiscount and SubTotal are calculated figures
        /// carried only in memory; after a load they are zero until code computes them.
        /// </summary>
        [NotMapped]
        public decimal ExemptAmount { get; set; }
        [NotMapped]
        public decimal VatableAmount { get; set; }
        [NotMapped]
        public decimal TotalAfterDiscount { get; set; }

        [NotMapped]
        public int RefDocumentStatus { get; set; }
        [NotMapped]
        public string RefDocumentStatusString { get; set; }

        [NotMapped]
        public decimal SubTotal { get; set; }

        [NotMapped]
        public bool IsReCalculate { get; set; }

        [NotMapped]
        public PartialPaymentMethod? PartialPaymentMethod { get; set; }

        [NotMapped]
        public decimal? VatAmount { get; set; }

        [NotMapped]
        public bool IsMigrate { get; set; }

        // use for payment view
        [NotMapped]
        public long? ResetTransactionId { get; set; }
        //ทำงดภาษี
        public long? BatchTaxFilingId { get; set; }
    }

}
