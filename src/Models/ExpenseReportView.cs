/*
 * Read model of an expense record as stored for reports, presented to shared document and payment
 * code through IDocument and IPayableDocument. Some stored column types differ from the interface
 * types. ContactId, InlineVatValue and InlineDiscountValue are nullable here, and MethodPayment is
 * a plain int. Explicit interface members convert between the two, so the mapped property and the
 * interface view read and write the same column. Several members with no column for expenses, such
 * as DueDate, Name, InternalNotes and Tax, are NotMapped and live only in memory. Company,
 * Contact, ExpenseCategory and Gallery are navigation properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

//รายการค่าใช้จ่าย
//table : ExpenseInReportView
namespace Dallanix.Data.Models
{
    [DataContract]
    [Serializable]
    public class ExpenseReportView : IDocument, IPayableDocument
    {
        /// <summary>
        /// Single-column primary key; Order 0 only fixes its position within the key.
        /// </summary>
        [Key, Column(Order = 0)]
        public long Id { get; set; }
        /// <summary>
        /// company id vendor id
        /// </summary>
        public Nullable<long> VendorCompanyId { get; set; } // vendor id in company list
        public long CompanyId { get; set; } /// company id myself
        /// <summary>
        /// Stored as the ExpenseStatus enum; StatusInt further down exposes the same value as an
        /// int.
        /// </summary>
        public ExpenseStatus Status { get; set; }
        public string ReceiptImage { get; set; }
        public decimal Value { get; set; }
        public string Description { get; set; }
        public long ExpenseCategoryId { get; set; }
        public string DocumentSerial { get; set; }
        public string DocumentId { get; set; }
        public DateTime ExpenseDate { get; set; } // MIGRATION - fill this with CreatedOn
        public DateTime CreatedOn { get; set; }
        public long CreatedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
        public bool Published { get; set; }
        public bool Approved { get; set; }
        public long ApprovedBy { get; set; }
        public DateTime PublishedOn { get; set; }
        public string Remarks { get; set; }
        public bool IsTax { get; set; }
        public bool IsDelete { get; set; }
        public bool TaxRefundable { get; set; }
        public Nullable<long> GalleryId { get; set; }

        // Vendor Contact Id
        public Nullable<long> ContactId { get; set; }
        // Used Bank Account No. to pay for vendors
        public string BankAccountNumber { get; set; }
        public bool IsVatInclusive { get; set; }
        public string VendorName { get; set; }
        public string AddressLocal { get; set; }
        public string AddressLocalLine2 { get; set; }
        public string AddressLocalLine3 { get; set; }
        public string CompanyTaxId { get; set; }
        public string Branch { get; set; }

        public int VatRate { get; set; }
        /// <summary>
        /// Stored next to Value and VatAmount; nothing here derives one from the others, so an
        /// update must set each of them.
        /// </summary>
        public decimal ValueIncludeVat { get; set; }
        public Nullable<decimal> VatAmount { get; set; }
        public Nullable<long> DocumentSerialNoPrefix { get; set; }

        public DateTime DocumentDate { get; set; } // MIGRATION - fill this with CreatedOn
        /// <summary>
        /// set only when this document has been Reset
        /// </summary>
        public Nullable<long> ResetTransactionId { get; set; }

        public bool Archived { get; set; }


        /// <summary>
        /// Stored as a plain int column; the IPayableDocument view of the payment method reads and
        /// writes it.
        /// </summary>
        public Nullable<int> MethodPayment { get; set; }
        /// <summary>
        /// The MethodPayment bridge converts by cast alone: a stored 3 reads as (PaymentMethod)3
        /// whether or not the enum defines that value, and null stays null in both directions.
        /// </summary>
        public Nullable<decimal> Charge { get; set; }
        public Nullable<DateTime> DatePayment { get; set; }
        public string CheckNumber { get; set; }
        public string CheckBankId { get; set; }

        public Nullable<DateTime> CheckDatePaid { get; set; }
        public string TransferBankId { get; set; }

        /// <summary>
        /// Collected, Outstanding and WithHeld are independent stored amounts; nothing in this
        /// class recalculates Outstanding when Collected changes.
        /// </summary>
        public decimal Collected { get; set; }
        public decimal Outstanding { get; set; }
        public decimal WithHeld { get; set; }
        public decimal RoundingAdjustment { get; set; }
        public Nullable<int> Withholding { get; set; }
        public string Reference { get; set; }
        /// <summary>
        /// Nullable columns; shared code reading through IDocument sees a null here as 0.
        /// </summary>
        public Nullable<decimal> InlineVatValue { get; set; }
        public Nullable<decimal> InlineDiscountValue { get; set; }
        public Nullable<decimal> VATValue { get; set; }
        public bool IsInlineVat { get; set; }
        public bool IsInlineDiscount { get; set; }
        public int RuleCompileStatus { get; set; }
        public Nullable<DateTime> RunningModifiedOn { get; set; }
        /// <summary>
        /// สถานะการส่งอีเมลล์ของเอกสารนี้
        /// </summary>
        public bool IsEmailSent { get; set; }

        /// <summary>
        /// Not virtual, so these navigation properties stay null unless the query loads them
        /// explicitly.
        /// </summary>
        public Company Company { get; set; }
        public Contact Contact { get; set; }
        public ExpenseCategory ExpenseCategory { get; set; }
        public ExpenseVendor ExpenseVendor { get; set; }
        public Gallery Gallery { get; set; }

        [NotMapped]
        public List<DocumentReference> DocumentReferences { get; set; }
        [NotMapped]
        public List<DocumentReference> ReferencedToMe { get; set; }
        [NotMapped]
        public List<DocumentReference> ReferencedByMe { get; set; }

        [NotMapped]
        public List<Tuple<IDocument, Dallanix.Data.Mongo.IMongoDocument>> RefDocuments { get; set; }

        /// <summary>
        /// Casts the enum to its underlying int; read-only, so it is never written back.
        /// </summary>
        [NotMapped]
        public int StatusInt { get { return (int)this.Status; } }
        [NotMapped]
        public int RunningNumberType { get; set; }

        [NotMapped]
        [DefaultValue("0")]
        public bool Reconciled { get; set; }

        [NotMapped]
        [DefaultValue(0)]
        public decimal PaymentWithHeld { get; set; }

        [NotMapped]
        public Nullable<long> BankAccountId { get; set; }

        [NotMapped]
        public decimal? RemainingCollected { get; set; }
        [NotMapped]
        public RemainingCollectedType? RemainingCollectedType { get; set; }

        /// <summary>
        /// DueDate, Name, InternalNotes and Tax have no column for expenses; a value set on them
        /// disappears on the next load.
        /// </summary>
        [NotMapped]
        public Nullable<DateTime> DueDate { get; set; }
        [NotMapped]
        public string Name { get; set; }
        [NotMapped]
        public string InternalNotes { get; set; }
        [NotMapped]
        public Nullable<decimal> Tax { get; set; }

        /// <summary>
        /// The interface needs a long ContactId, but the mapped ContactId is long?, so this
        /// explicit NotMapped property reads the mapped column, null as 0, and writes it.
        /// </summary>
        [NotMapped]
        long IDocument.ContactId { get { return ContactId ?? 0; } set { ContactId = value; } }
        /// <summary>
        /// InlineVatValue and InlineDiscountValue are bridged the same way. The mapped columns are
        /// decimal?, and the IDocument versions are non-null decimals over them.
        /// </summary>
        [NotMapped]
        decimal IDocument.InlineVatValue { get { return InlineVatValue ?? 0; } set { InlineVatValue = value; } }
        /// <summary>
        /// Worked case for the three bridges: with InlineDiscountValue null, the interface getter
        /// returns 0, and writing that 0 back through the interface stores 0 rather than null, so a
        /// read-then-write round trip turns an empty column into zero. Code that uses the class
        /// type directly still sees the nullable property.
        /// </summary>
        [NotMapped]
        decimal IDocument.InlineDiscountValue { get { return InlineDiscountValue ?? 0; } set { InlineDiscountValue = value; } }


        /// <summary>
        /// IPayableDocument reads and writes the mapped int? MethodPayment as a PaymentMethod?.
        /// </summary>
        [NotMapped]
        Nullable<PaymentMethod> IPayableDocument.MethodPayment { get { return (PaymentMethod?)MethodPayment; } set { MethodPayment = (int?)value; } }

        /// <summary>
        /// Calculated figures carried only in memory for payment and display code; zero after each
        /// load until computed.
        /// </summary>
        [NotMapped]
        public decimal ExemptAmount { get; set; }
        [NotMapped]
        public decimal VatableAmount { get; set; }
        [NotMapped]
        public decimal TotalAfterDiscount { get; set; }
        /// <summary>
        /// Mapped column, unlike the NotMapped members around it.
        /// </summary>
        public int DocumentTypes { get; set; }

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
        public bool IsMigrate { get; set; }

        //ส่วนลด ค่าใช้จ่าย ต่างๆ
        [NotMapped]
        public decimal? DeductionAmount { get; set; }
        [NotMapped]
        public DeductionType? PaymentDeductionType { get; set; }
        [NotMapped]
        public DeductionType? DocumentDeductionType { get; set; }
        /// <summary>
        /// Stored nullable column, unlike most of the members just above it.
        /// </summary>
        public Nullable<long> BatchTaxFilingId { get; set; }
    }
}
