/*
 * Defines flat record classes that carry accounting report rows, each implementing the shared
 * IDocument contract so report code can handle them like ordinary documents. The first two classes
 * are bound by [Table] to named database objects, and properties marked [NotMapped] stay outside
 * that mapping, so they keep default values after a read until other code fills them in.
 * SaleReportView names no table, derives StatusInt from Status and keeps several payment fields
 * unmapped, while the last two classes carry no data annotations at all. None of the classes has
 * methods or constructors, and all stored state lives in auto-properties. The Mongo namespace
 * import supplies IMongoDocument for the RefDocuments tuples.
 */
using Dallanix.Data.Mongo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Dallanix.Data.Models
{
    /// <summary>
    /// Report row for cash payments, bound by [Table] to CashPaymentReportWithExpView and exposed
    /// through the petty cash, cheque, credit card and other channel payable interfaces as well as
    /// IPayableDocument. Id is the key, and Column(Order = 0) fixes its position among key columns.
    /// Every property without [NotMapped] is expected to have a matching column in that database
    /// object when Entity Framework reads this class.
    /// </summary>
    [Serializable]
    [DataContract]
    [Table("CashPaymentReportWithExpView")]
    public class CashPaymentReportView : IDocument, IPayablePettyCashDocument, IPayableDocument, IPayableChequePaidDocument, IPayableCreditCardPaidDocument, IPayableOtherChannelDocument
    {
        // IDocument
        [Key][Column(Order = 0)]
        public long Id { get; set; }
        public long CompanyId { get; set; }
        /// <summary>
        /// Status and StatusInt are two independent stored values here, each read from its own
        /// column, and nothing keeps them equal. In SaleReportView, by contrast, StatusInt simply
        /// returns Status.
        /// </summary>
        public int Status { get; set; }
        public int StatusInt { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }
        public bool Published { get; set; }
        public bool Approved { get; set; }
        public string ApprovedBy { get; set; }
        public string DocumentId { get; set; }
        public string DocumentSerial { get; set; }
        /// <summary>
        /// ContactId is a non-nullable long, so every row has a value, possibly 0. Under Entity
        /// Framework naming conventions it pairs with the Contact property below as its foreign
        /// key.
        /// </summary>
        public long ContactId { get; set; }
        public long CreatedBy { get; set; }
        public decimal Value { get; set; }
        public decimal Collected { get; set; }
        public decimal Outstanding { get; set; }
        public string Name { get; set; }
        public decimal WithHeld { get; set; }
        public string Remarks { get; set; }
        /// <summary>
        /// The nullable dates may be null in a row, and code reading them must handle that. The
        /// non-nullable DateTime properties such as CreatedOn, PublishedOn and DocumentDate cannot
        /// hold null, so their columns must return a value for materialization to succeed.
        /// </summary>
        public DateTime? DueDate { get; set; }
        public DateTime? ExpectedDate { get; set; }
        public DateTime? BillingDate { get; set; }
        public string ReceiptSerial { get; set; }
        public string ReceiptDocumentId { get; set; }
        public DateTime? ReceiptIssueDate { get; set; }
        /// <summary>
        /// Withholding is a nullable int while WithHeld above is a decimal amount; the two are
        /// separate stored values, and neither is computed from the other in this class.
        /// </summary>
        public int? Withholding { get; set; }
        public decimal? Charge { get; set; }
        public DateTime? DatePayment { get; set; }
        public string CheckNumber { get; set; }
        public string CheckBankId { get; set; }
        public decimal? Tax { get; set; }
        public int VatRate { get; set; }
        /// <summary>
        /// MethodPayment is a nullable enum, so a row may have no payment method, and null is
        /// distinct from every PaymentMethod member.
        /// </summary>
        public PaymentMethod? MethodPayment { get; set; }
        public DateTime? CheckDatePaid { get; set; }
        public DateTime PublishedOn { get; set; }
        public bool IsDelete { get; set; }
        public string InternalNotes { get; set; }
        /// <summary>
        /// GalleryId is nullable, so unlike the contact, a row may have no linked gallery, and
        /// Gallery can then be null.
        /// </summary>
        public long? GalleryId { get; set; }
        public bool IsVatInclusive { get; set; }
        public long? SalesId { get; set; }
        public string SalesName { get; set; }
        public decimal RoundingAdjustment { get; set; }
        public string TransferBankId { get; set; }
        public DateTime DocumentDate { get; set; }
        public long? DocumentSerialNoPrefix { get; set; }
        public bool IsInlineVat { get; set; }
        public bool IsInlineDiscount { get; set; }
        public decimal? VATValue { get; set; }
        public string NameLocal { get; set; }
        public string CompanyTaxid { get; set; }
        public string Branch { get; set; }
        public string Email { get; set; }
        public int DocumentTypes { get; set; }
        public string BankAccountNumber { get; set; }
        public decimal InlineVatValue { get; set; }
        public decimal InlineDiscountValue { get; set; }
        public string Reference { get; set; }
        /// <summary>
        /// Contact and Gallery are object properties alongside their key properties. They are not
        /// virtual, so they are not lazily loaded by proxies and stay null unless the reading query
        /// loads them.
        /// </summary>
        public Contact Contact { get; set; }
        public Gallery Gallery { get; set; }

        /// <summary>
        /// The three reference lists are unmapped, so after a read they are null, not empty, until
        /// code assigns them; callers must check for null before iterating.
        /// </summary>
        [NotMapped]
        public List<DocumentReference> DocumentReferences { get; set; }
        [NotMapped]
        public List<DocumentReference> ReferencedToMe { get; set; }
        [NotMapped]
        public List<DocumentReference> ReferencedByMe { get; set; }

        /// <summary>
        /// Each RefDocuments entry pairs a relational IDocument with an IMongoDocument. The list is
        /// unmapped and starts null, like the reference lists.
        /// </summary>
        [NotMapped]
        public List<Tuple<IDocument, IMongoDocument>> RefDocuments { get; set; }

        [NotMapped]
        public int RunningNumberType { get; set; }

        /// <summary>
        /// DefaultValueAttribute is only metadata and does not set the property, so Reconciled
        /// starts as false whatever the attribute holds. Being unmapped, it is never read from the
        /// database.
        /// </summary>
        [NotMapped]
        [DefaultValue(("0"))]
        public bool Reconciled { get; set; }

        /// <summary>
        /// PaymentWithHeld likewise starts at 0 because that is the decimal default, not because of
        /// the attribute.
        /// </summary>
        [NotMapped]
        [DefaultValue(0)]
        public decimal PaymentWithHeld { get; set; }
        /// <summary>
        /// BankAccountId is mapped in this class, so it comes from the database object, whereas
        /// SaleCashReportView and SaleReportView mark the same property [NotMapped].
        /// </summary>
        public long? BankAccountId { get; set; }

        /// <summary>
        /// RemainingCollected and its type are mapped here and nullable, so a row may carry
        /// neither.
        /// </summary>
        public decimal? RemainingCollected { get; set; }
        public RemainingCollectedType? RemainingCollectedType { get; set; }


        [NotMapped]
        public DateTime? RunningModifiedOn { get; set; }

        [NotMapped]
        public decimal ExemptAmount { get; set; }

        [NotMapped]
        public decimal VatableAmount { get; set; }

        [NotMapped]
        public decimal TotalAfterDiscount { get; set; }
        /// <summary>
        /// IsForeignCurrency and ExchangeRate are mapped. ExchangeRate is nullable, so a row marked
        /// foreign currency can still read back with no rate, and code converting amounts must
        /// handle null.
        /// </summary>
        public bool IsForeignCurrency { get; set; }
        public decimal? ExchangeRate { get; set; }

        [NotMapped]
        public int RefDocumentStatus { get; set; }

        [NotMapped]
        public string RefDocumentStatusString { get; set; }

        /// <summary>
        /// Among the report views, BankAccountType appears only in this class. It is unmapped, so
        /// it is null after a read.
        /// </summary>
        [NotMapped]
        public int? BankAccountType { get; set; }

        [NotMapped]
        public decimal SubTotal { get; set; }

        [NotMapped]
        public bool IsReCalculate { get; set; }

        [NotMapped]
        public PartialPaymentMethod? PartialPaymentMethod { get; set; }

        [NotMapped]
        public decimal? VatAmount { get; set; }

        // internal
        [NotMapped]
        public bool IsMigrate { get; set; }

        /// <summary>
        /// The deduction amount and both deduction types are unmapped and nullable; after a read
        /// they stay null until code sets them.
        /// </summary>
        [NotMapped]
        public decimal? DeductionAmount { get; set; }
        [NotMapped]
        public DeductionType? PaymentDeductionType { get; set; }
        [NotMapped]
        public DeductionType? DocumentDeductionType { get; set; }

        [NotMapped]
        public long? ResetTransactionId { get; set; }

        // Report view
        public string PettyCashName { get; set; }
        /// <summary>
        /// The report view columns here carry the payment channel links. Each id is nullable, so a
        /// row can hold any mix of them as null.
        /// </summary>
        public long? PettyCashId { get; set; }
        public long? ChequeId { get; set; }
        public long? CreditCardId { get; set; }
        public long? OtherChannelId { get; set; }
    }


    /// <summary>
    /// Report row for cash sales, bound by [Table] to SaleCashReportWithBLView and exposed only as
    /// IDocument and IPayableDocument. It repeats the document fields of CashPaymentReportView but
    /// replaces the payment channel columns with a nullable BatchTaxFilingId, and it has no
    /// BankAccountType.
    /// </summary>
    [Serializable]
    [DataContract]
    [Table("SaleCashReportWithBLView")]
    public class SaleCashReportView : IDocument, IPayableDocument
    {
        // IDocument
        [Key][Column(Order = 0)]
        public long Id { get; set; }
        public long CompanyId { get; set; }
        /// <summary>
        /// As in CashPaymentReportView, Status and StatusInt are separate settable columns with
        /// nothing linking their values.
        /// </summary>
        public int Status { get; set; }
        public int StatusInt { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }
        public bool Published { get; set; }
        public bool Approved { get; set; }
        public string ApprovedBy { get; set; }
        public string DocumentId { get; set; }
        public string DocumentSerial { get; set; }
        public long ContactId { get; set; }
        public long CreatedBy { get; set; }
        public decimal Value { get; set; }
        public decimal Collected { get; set; }
        public decimal Outstanding { get; set; }
        public string Name { get; set; }
        public decimal WithHeld { get; set; }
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
        public string CheckNumber { get; set; }
        public string CheckBankId { get; set; }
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
        public string TransferBankId { get; set; }
        public DateTime DocumentDate { get; set; }
        public long? DocumentSerialNoPrefix { get; set; }
        public bool IsInlineVat { get; set; }
        public bool IsInlineDiscount { get; set; }
        public decimal? VATValue { get; set; }
        public string NameLocal { get; set; }
        public string CompanyTaxid { get; set; }
        public string Branch { get; set; }
        public string Email { get; set; }
        public int DocumentTypes { get; set; }
        public string BankAccountNumber { get; set; }
        public decimal InlineVatValue { get; set; }
        public decimal InlineDiscountValue { get; set; }
        public string Reference { get; set; }
        public Contact Contact { get; set; }
        public Gallery Gallery { get; set; }

        [NotMapped]
        public List<DocumentReference> DocumentReferences { get; set; }
        [NotMapped]
        public List<DocumentReference> ReferencedToMe { get; set; }
        [NotMapped]
        public List<DocumentReference> ReferencedByMe { get; set; }

        [NotMapped]
        public List<Tuple<IDocument, IMongoDocument>> RefDocuments { get; set; }

        [NotMapped]
        public int RunningNumberType { get; set; }

        /// <summary>
        /// Reconciled starts false and PaymentWithHeld starts at 0 from their type defaults; the
        /// DefaultValue attributes do not assign them.
        /// </summary>
        [NotMapped]
        [DefaultValue(("0"))]
        public bool Reconciled { get; set; }

        [NotMapped]
        [DefaultValue(0)]
        public decimal PaymentWithHeld { get; set; }

        /// <summary>
        /// BankAccountId is unmapped in this class, so it is null after a read until code sets it.
        /// </summary>
        [NotMapped]
        public long? BankAccountId { get; set; }

        /// <summary>
        /// RemainingCollected and RemainingCollectedType are mapped here, matching
        /// CashPaymentReportView.
        /// </summary>
        public decimal? RemainingCollected { get; set; }
        public RemainingCollectedType? RemainingCollectedType { get; set; }


        [NotMapped]
        public DateTime? RunningModifiedOn { get; set; }

        [NotMapped]
        public decimal ExemptAmount { get; set; }

        [NotMapped]
        public decimal VatableAmount { get; set; }

        [NotMapped]
        public decimal TotalAfterDiscount { get; set; }
        /// <summary>
        /// As in CashPaymentReportView, ExchangeRate may be null even when IsForeignCurrency is
        /// true.
        /// </summary>
        public bool IsForeignCurrency { get; set; }
        public decimal? ExchangeRate { get; set; }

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

        // internal
        [NotMapped]
        public bool IsMigrate { get; set; }

        [NotMapped]
        public decimal? DeductionAmount { get; set; }
        [NotMapped]
        public DeductionType? PaymentDeductionType { get; set; }
        [NotMapped]
        public DeductionType? DocumentDeductionType { get; set; }

        /// <summary>
        /// ResetTransactionId is unmapped. The mapped BatchTaxFilingId below it is the only
        /// property here that CashPaymentReportView lacks.
        /// </summary>
        [NotMapped]
        public long? ResetTransactionId { get; set; }

        // Report view
        public long? BatchTaxFilingId { get; set; }
    }

    /// <summary>
    /// Report row for sales, exposed as IDocument and IPayableDocument. It has no [Table]
    /// attribute, so the class names no database object of its own. Compared with
    /// SaleCashReportView, it has no IsForeignCurrency or ExchangeRate and keeps RemainingCollected
    /// and RemainingCollectedType unmapped.
    /// </summary>
    [Serializable]
    [DataContract]
    public class SaleReportView : IDocument, IPayableDocument
    {
        // IDocument
        [Key][Column(Order = 0)]
        public long Id { get; set; }
        public long CompanyId { get; set; }
        /// <summary>
        /// Status is the only stored status value; StatusInt further down reads it.
        /// </summary>
        public int Status { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }
        public bool Published { get; set; }
        public bool Approved { get; set; }
        public string ApprovedBy { get; set; }
        public string DocumentId { get; set; }
        public string DocumentSerial { get; set; }
        public long ContactId { get; set; }
        public long CreatedBy { get; set; }
        public decimal Value { get; set; }
        public decimal Collected { get; set; }
        public decimal Outstanding { get; set; }
        public string Name { get; set; }
        public decimal WithHeld { get; set; }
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
        public string CheckNumber { get; set; }
        public string CheckBankId { get; set; }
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
        public string TransferBankId { get; set; }
        public DateTime DocumentDate { get; set; }
        public long? DocumentSerialNoPrefix { get; set; }
        public bool IsInlineVat { get; set; }
        public bool IsInlineDiscount { get; set; }
        public decimal? VATValue { get; set; }
        public string NameLocal { get; set; }
        public string CompanyTaxid { get; set; }
        public string Branch { get; set; }
        public string Email { get; set; }
        public int DocumentTypes { get; set; }
        public string BankAccountNumber { get; set; }
        public decimal InlineVatValue { get; set; }
        public decimal InlineDiscountValue { get; set; }
        public string Reference { get; set; }
        public Contact Contact { get; set; }
        public Gallery Gallery { get; set; }

        [NotMapped]
        public List<DocumentReference> DocumentReferences { get; set; }
        [NotMapped]
        public List<DocumentReference> ReferencedToMe { get; set; }
        [NotMapped]
        public List<DocumentReference> ReferencedByMe { get; set; }

        [NotMapped]
        public List<Tuple<IDocument, IMongoDocument>> RefDocuments { get; set; }

        /// <summary>
        /// StatusInt is computed on every read from Status and has no setter, so it always equals
        /// Status: a row with Status 2 reports StatusInt 2. It is unmapped, so no column is
        /// expected for it.
        /// </summary>
        [NotMapped]
        public int StatusInt { get { return this.Status; } }

        [NotMapped]
        public int RunningNumberType { get; set; }

        /// <summary>
        /// The deduction fields are unmapped and start null.
        /// </summary>
        [NotMapped]
        public decimal? DeductionAmount { get; set; }

        [NotMapped]
        public DeductionType? PaymentDeductionType { get; set; }

        [NotMapped]
        public DeductionType? DocumentDeductionType { get; set; }

        [NotMapped]
        [DefaultValue(("0"))]
        public bool Reconciled { get; set; }

        [NotMapped]
        [DefaultValue(0)]
        public decimal PaymentWithHeld { get; set; }

        /// <summary>
        /// BankAccountId is unmapped, as in SaleCashReportView.
        /// </summary>
        [NotMapped]
        public long? BankAccountId { get; set; }

        /// <summary>
        /// RemainingCollected and RemainingCollectedType are unmapped here, unlike in the two
        /// classes above, so they are null after a read until code sets them.
        /// </summary>
        [NotMapped]
        public decimal? RemainingCollected { get; set; }

        [NotMapped]
        public RemainingCollectedType? RemainingCollectedType { get; set; }


        [NotMapped]
        public DateTime? RunningModifiedOn { get; set; }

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

        // internal
        [NotMapped]
        public bool IsMigrate { get; set; }

        [NotMapped]
        public long? ResetTransactionId { get; set; }
    }

    /// <summary>
    /// Report row for sales by customer that implements only IDocument and carries no attributes,
    /// so nothing on the class marks a key, a table or unmapped members. It has no Status,
    /// Collected or Outstanding, only StatusInt as a plain settable value.
    /// </summary>
    public class SalesByCustomerReportView : IDocument
    {
        /// <summary>
        /// Under Entity Framework conventions, a property named Id is taken as the key when no
        /// [Key] attribute is present.
        /// </summary>
        public long Id { get; set; }
        public string DocumentSerial { get; set; }
        public string DocumentId { get; set; }
        public string Remarks { get; set; }
        public bool IsDelete { get; set; }
        public bool Approved { get; set; }
        public DateTime PublishedOn { get; set; }
        public DateTime DocumentDate { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }
        public int VatRate { get; set; }
        public DateTime? DueDate { get; set; }
        public long CompanyId { get; set; }
        public long CreatedBy { get; set; }
        public decimal Value { get; set; }
        public string Name { get; set; }
        public string InternalNotes { get; set; }
        public decimal RoundingAdjustment { get; set; }
        public Gallery Gallery { get; set; }
        public long? GalleryId { get; set; }
        public Contact Contact { get; set; }
        public long ContactId { get; set; }
        /// <summary>
        /// These reference lists and RefDocuments have no [NotMapped] mark here, so nothing on this
        /// class excludes them from a database mapping. They start null until assigned.
        /// </summary>
        public List<DocumentReference> DocumentReferences { get; set; }
        public List<DocumentReference> ReferencedToMe { get; set; }
        public List<DocumentReference> ReferencedByMe { get; set; }
        public List<Tuple<IDocument, IMongoDocument>> RefDocuments { get; set; }
        /// <summary>
        /// StatusInt is settable and independent here, since this class has no Status property to
        /// derive it from.
        /// </summary>
        public int StatusInt { get; set; }
        public bool IsInlineDiscount { get; set; }
        public bool IsInlineVat { get; set; }
        public decimal? VATValue { get; set; }
        public long? DocumentSerialNoPrefix { get; set; }
        public decimal? Tax { get; set; }
        public decimal InlineVatValue { get; set; }
        public decimal InlineDiscountValue { get; set; }
        public bool Published { get; set; }
        public bool IsVatInclusive { get; set; }
        public int RunningNumberType { get; set; }
        public DateTime? RunningModifiedOn { get; set; }
        public decimal ExemptAmount { get; set; }
        public decimal VatableAmount { get; set; }
        public decimal TotalAfterDiscount { get; set; }
        public decimal SubTotal { get; set; }
        public bool IsReCalculate { get; set; }
        public PartialPaymentMethod? PartialPaymentMethod { get; set; }
        public decimal? VatAmount { get; set; }
        public bool IsMigrate { get; set; }
        public long? ResetTransactionId { get; set; }
    }

    /// <summary>
    /// Report row for purchases by product, with the same member set as SalesByCustomerReportView:
    /// IDocument only, no attributes, and no Status or payable amounts.
    /// </summary>
    public class PurchaseByProductReportView : IDocument
    {
        /// <summary>
        /// Id is the conventional key, since this class has no [Key] attribute.
        /// </summary>
        public long Id { get; set; }
        public string DocumentSerial { get; set; }
        public string DocumentId { get; set; }
        public string Remarks { get; set; }
        public bool IsDelete { get; set; }
        public bool Approved { get; set; }
        public DateTime PublishedOn { get; set; }
        public DateTime DocumentDate { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }
        public int VatRate { get; set; }
        public DateTime? DueDate { get; set; }
        public long CompanyId { get; set; }
        public long CreatedBy { get; set; }
        public decimal Value { get; set; }
        public string Name { get; set; }
        public string InternalNotes { get; set; }
        public decimal RoundingAdjustment { get; set; }
        public Gallery Gallery { get; set; }
        public long? GalleryId { get; set; }
        public Contact Contact { get; set; }
        public long ContactId { get; set; }
        /// <summary>
        /// The reference lists start null and carry no [NotMapped] mark, as in
        /// SalesByCustomerReportView.
        /// </summary>
        public List<DocumentReference> DocumentReferences { get; set; }
        public List<DocumentReference> ReferencedToMe { get; set; }
        public List<DocumentReference> ReferencedByMe { get; set; }
        public List<Tuple<IDocument, IMongoDocument>> RefDocuments { get; set; }
        /// <summary>
        /// StatusInt is a plain settable value, with no Status to derive it from.
        /// </summary>
        public int StatusInt { get; set; }
        public bool IsInlineDiscount { get; set; }
        public bool IsInlineVat { get; set; }
        public decimal? VATValue { get; set; }
        public long? DocumentSerialNoPrefix { get; set; }
        public decimal? Tax { get; set; }
        public decimal InlineVatValue { get; set; }
        public decimal InlineDiscountValue { get; set; }
        public bool Published { get; set; }
        public bool IsVatInclusive { get; set; }
        public int RunningNumberType { get; set; }
        public DateTime? RunningModifiedOn { get; set; }
        public decimal ExemptAmount { get; set; }
        public decimal VatableAmount { get; set; }
        public decimal TotalAfterDiscount { get; set; }
        public decimal SubTotal { get; set; }
        public bool IsReCalculate { get; set; }
        public PartialPaymentMethod? PartialPaymentMethod { get; set; }
        public decimal? VatAmount { get; set; }
        public bool IsMigrate { get; set; }
        /// <summary>
        /// ResetTransactionId is nullable and starts null, like the other reference-type and
        /// nullable members of this class.
        /// </summary>
        public long? ResetTransactionId { get; set; }
    }

}
