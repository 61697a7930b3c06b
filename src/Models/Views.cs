/*
 * Defines three flat report rows, for purchase tax, accounts receivable and received payments,
 * that callers can treat alike through IDocument and the payable-document interfaces. Each class
 * mixes properties mapped to columns by convention with [NotMapped] ones that the database never
 * fills; those stay at language defaults until other code sets them in memory. Where a stored
 * column's type differs from the interface's, PurchaseTaxReportView converts through explicit
 * interface members, while the other two classes declare the interface types directly. The same
 * member name can be mapped in one class and ignored in another, so check the attributes per class
 * before relying on a value.
 */
namespace Dallanix.Data.Models
{
    using Dallanix.Data.Mongo;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Runtime.Serialization;
    #region for report
    /// <summary>
    /// Purchase-side row built around an expense: Status is the ExpenseStatus enum, and the
    /// contact, inline VAT, inline discount and payment-method columns are nullable or int. The
    /// explicit IDocument and IPayableDocument members below convert on every access. For
    /// MethodPayment, an int with no matching PaymentMethod member still casts without error and
    /// comes back as that raw number, and a null column reads as a null PaymentMethod.
    /// </summary>
    [Serializable]
    [DataContract]
    public class PurchaseTaxReportView : IDocument, IPayableDocument
    {
        /// <summary>
        /// [Key] makes Id the single identity column. Column Order 0 only ranks it among key parts,
        /// and there is one here.
        /// </summary>
        [Key]
        [Column(Order = 0)]

        public Int64 Id { get; set; }
        public Nullable<Int64> VendorCompanyId { get; set; }
        public Int64 CompanyId { get; set; }
        /// <summary>
        /// Kept as the enum. StatusInt exposes its underlying number for code that compares status
        /// across all three row types.
        /// </summary>
        public ExpenseStatus Status { get; set; }
        public String ReceiptImage { get; set; }
        public Decimal Value { get; set; }
        public String Description { get; set; }
        public Int64 ExpenseCategoryId { get; set; }
        public String DocumentSerial { get; set; }
        public String DocumentId { get; set; }
        public DateTime ExpenseDate { get; set; }
        public DateTime CreatedOn { get; set; }
        public Int64 CreatedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
        public Boolean Published { get; set; }
        public Boolean Approved { get; set; }
        /// <summary>
        /// Int64 here but a string in ReceivedPaymentReportView, so shared code cannot read
        /// ApprovedBy the same way from both.
        /// </summary>
        public Int64 ApprovedBy { get; set; }
        public DateTime PublishedOn { get; set; }
        public String Remarks { get; set; }
        public Boolean IsTax { get; set; }
        public Boolean IsDelete { get; set; }
        public Boolean TaxRefundable { get; set; }
        public Nullable<Int64> GalleryId { get; set; }
        /// <summary>
        /// This mapped nullable ContactId is what the explicit IDocument.ContactId below reads
        /// and writes; a null contact reads as 0 there.
        /// </summary>
        public Nullable<long> ContactId { get; set; }
        public String BankAccountNumber { get; set; }
        public Boolean IsVatInclusive { get; set; }
        public String VendorName { get; set; }
        public String AddressLocal { get; set; }
        public String AddressLocalLine2 { get; set; }
        public String AddressLocalLine3 { get; set; }
        public String CompanyTaxId { get; set; }
        public String Branch { get; set; }
        public Int32 VatRate { get; set; }
        public Decimal ValueIncludeVat { get; set; }
        /// <summary>
        /// Mapped here, while AccountReceivableReportView and ReceivedPaymentReportView mark
        /// VatAmount [NotMapped], so only this class gets it from the query.
        /// </summary>
        public Decimal? VatAmount { get; set; }
        public long? DocumentSerialNoPrefix { get; set; }
        public DateTime DocumentDate { get; set; }
        /// <summary>
        /// A mapped column in this class. The other two views ignore ResetTransactionId.
        /// </summary>
        public long? ResetTransactionId { get; set; }
        public Boolean Archived { get; set; }
        /// <summary>
        /// This is stored as a raw int. IPayableDocument.MethodPayment further down reads and
        /// writes it as a PaymentMethod?.
        /// </summary>
        public Nullable<int> MethodPayment { get; set; }
        public Nullable<decimal> Charge { get; set; }
        public Nullable<DateTime> DatePayment { get; set; }
        public String CheckNumber { get; set; }
        public String CheckBankId { get; set; }
        public Nullable<DateTime> CheckDatePaid { get; set; }
        public String TransferBankId { get; set; }
        /// <summary>
        /// Non-nullable, so a row with no collection yet still reads as 0 rather than null.
        /// </summary>
        public decimal Collected { get; set; }
        public decimal Outstanding { get; set; }
        public decimal WithHeld { get; set; }
        public decimal RoundingAdjustment { get; set; }
        public Nullable<int> Withholding { get; set; }
        public String Reference { get; set; }
        /// <summary>
        /// The public nullable InlineVatValue and InlineDiscountValue are the mapped columns. The
        /// explicit IDocument versions below read them, null as 0, and write them.
        /// </summary>
        public Nullable<decimal> InlineVatValue { get; set; }
        public Nullable<decimal> InlineDiscountValue { get; set; }
        public Nullable<decimal> VATValue { get; set; }
        public Boolean IsInlineVat { get; set; }
        public Boolean IsInlineDiscount { get; set; }
        public int RuleCompileStatus { get; set; }
        /// <summary>
        /// Mapped here, but [NotMapped] in the other two classes.
        /// </summary>
        public Nullable<DateTime> RunningModifiedOn { get; set; }
        public bool IsEmailSent { get; set; }

        #region navigation property

        /// <summary>
        /// These navigations are not virtual, so no lazy-loading proxy fills them. They stay null
        /// unless the query loads them explicitly.
        /// </summary>
        public Company Company { get; set; }
        public Contact Contact { get; set; }
        public ExpenseCategory ExpenseCategory { get; set; }
        public ExpenseVendor ExpenseVendor { get; set; }
        public Gallery Gallery { get; set; }

        #endregion

        #region Not Mapped
        /// <summary>
        /// Nothing from here to the end of this class is read from or written to the database.
        /// Values live only on the in-memory object.
        /// </summary>
        [NotMapped]
        public List<DocumentReference> DocumentReferences { get; set; }
        [NotMapped]
        public List<DocumentReference> ReferencedToMe { get; set; }
        [NotMapped]
        public List<DocumentReference> ReferencedByMe { get; set; }
        [NotMapped]
        public List<Tuple<IDocument, IMongoDocument>> RefDocuments { get; set; }
        /// <summary>
        /// Getter-only cast of the ExpenseStatus member to its underlying int. It changes whenever
        /// Status changes and cannot be assigned.
        /// </summary>
        [NotMapped]
        public int StatusInt
        {
            get
            {
                return (int)Status;
            }
        }
        [NotMapped]
        public int RunningNumberType { get; set; }
        /// <summary>
        /// DefaultValue is only metadata for designers and serializers and does not assign the
        /// property. A new instance starts at false because that is the bool default.
        /// </summary>
        [NotMapped]
        [DefaultValue("0")]
        public bool Reconciled { get; set; } // true = 1, false = 0
        /// <summary>
        /// As with Reconciled, the attribute sets nothing. The decimal default already makes this
        /// 0.
        /// </summary>
        [NotMapped]
        [DefaultValue(0)]
        public decimal PaymentWithHeld { get; set; }
        [NotMapped]
        public long? BankAccountId { get; set; }
        [NotMapped]
        public decimal? RemainingCollected { get; set; }
        [NotMapped]
        public RemainingCollectedType? RemainingCollectedType { get; set; }
        [NotMapped]
        public DateTime? DueDate { get; set; }
        [NotMapped]
        public string Name { get; set; }
        [NotMapped]
        public string InternalNotes { get; set; }
        [NotMapped]
        public decimal? Tax { get; set; }
        /// <summary>
        /// This is an explicit implementation, only reachable through an IDocument reference. It
        /// reads and writes the ContactId column; a null contact reads as 0.
        /// </summary>
        [NotMapped]
        long IDocument.ContactId { get { return ContactId ?? 0; } set { ContactId = value; } }
        /// <summary>
        /// Writing through IDocument always stores a non-null value. A row that was read with a
        /// null column and written back with the same value ends up holding 0, not null.
        /// </summary>
        [NotMapped]
        decimal IDocument.InlineVatValue { get { return InlineVatValue ?? 0; } set { InlineVatValue = value; } }
        [NotMapped]
        decimal IDocument.InlineDiscountValue { get { return InlineDiscountValue ?? 0; } set { InlineDiscountValue = value; } }
        /// <summary>
        /// This is only visible through IPayableDocument. It reads and writes the mapped int
        /// MethodPayment above.
        /// </summary>
        [NotMapped]
        PaymentMethod? IPayableDocument.MethodPayment { get { return (PaymentMethod?)MethodPayment; } set { MethodPayment = (int?)value; } }
        /// <summary>
        /// These totals are not loaded by any query on this row. They read 0 until some caller
        /// assigns them.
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
        public bool IsMigrate { get; set; }
        [NotMapped]
        public decimal? DeductionAmount { get; set; }
        [NotMapped]
        public DeductionType? PaymentDeductionType { get; set; }
        [NotMapped]
        public DeductionType? DocumentDeductionType { get; set; }
        #endregion
    }

    /// <summary>
    /// Receivable-side row. Status is a plain Int32, ContactId is non-nullable and MethodPayment is
    /// declared as PaymentMethod?, so the public properties meet IDocument and IPayableDocument
    /// directly, with no explicit bridging members as in PurchaseTaxReportView.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AccountReceivableReportView : IDocument, IPayableDocument
    {
        [Key]
        [Column(Order = 0)]
        
        public Int64 Id { get; set; }
        public Int64 CompanyId { get; set; }
        public Int32 Status { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }
        public Boolean Published { get; set; }
        public Boolean Approved { get; set; }
        public String DocumentId { get; set; }
        public String DocumentSerial { get; set; }
        public Int64 ContactId { get; set; }
        public Int64 CreatedBy { get; set; }
        public Decimal Value { get; set; }
        public Decimal Collected { get; set; }
        public Decimal Outstanding { get; set; }
        public String Name { get; set; }
        public Decimal WithHeld { get; set; }
        public String Remarks { get; set; }
        public DateTime? DueDate { get; set; }
        public Decimal? Tax { get; set; }
        public Int32 VatRate { get; set; }
        public DateTime PublishedOn { get; set; }
        public Boolean IsDelete { get; set; }
        public String InternalNotes { get; set; }
        public Nullable<Int64> GalleryId { get; set; }
        public Boolean IsVatInclusive { get; set; }
        public Nullable<Int64> SalesId { get; set; }
        public string SalesName { get; set; }
        public Decimal RoundingAdjustment { get; set; }
        public DateTime DocumentDate { get; set; }
        public Nullable<Int64> DocumentSerialNoPrefix { get; set; }
        public Boolean IsInlineVat { get; set; }
        public Boolean IsInlineDiscount { get; set; }
        public Decimal? VATValue { get; set; }
        public String NameLocal { get; set; }
        public String CompanyTaxid { get; set; }
        public String Branch { get; set; }
        public String Email { get; set; }
        public Int32 DocumentTypes { get; set; }
        /// <summary>
        /// Non-nullable here, unlike the nullable columns in PurchaseTaxReportView, so no null-to-0
        /// conversion is needed.
        /// </summary>
        public Decimal InlineVatValue { get; set; }
        public Decimal InlineDiscountValue { get; set; }
        public string Reference { get; set; }
        public Boolean IsBatchDocument { get; set; }
        #region navigation property

        public Contact Contact { get; set; }
        public Gallery Gallery { get; set; }
        /// <summary>
        /// Although they sit in the navigation-property region, these are scalar payment columns
        /// and are mapped by convention like the fields above.
        /// </summary>
        public Nullable<int> Withholding { get; set; }
        public Nullable<decimal> Charge { get; set; }
        public Nullable<DateTime> DatePayment { get; set; }
        public String CheckNumber { get; set; }
        public String CheckBankId { get; set; }
        /// <summary>
        /// Declared as the enum itself, so reads and writes need no int cast.
        /// </summary>
        public Nullable<PaymentMethod> MethodPayment { get; set; }
        public Nullable<DateTime> CheckDatePaid { get; set; }
        public String TransferBankId { get; set; }
        public string BankAccountNumber { get; set; }

        #endregion

        #region Not Mapped
        [NotMapped]
        public List<DocumentReference> DocumentReferences { get; set; }

        [NotMapped]
        public List<DocumentReference> ReferencedToMe { get; set; }

        [NotMapped]
        public List<DocumentReference> ReferencedByMe { get; set; }

        [NotMapped]
        public List<Tuple<IDocument, IMongoDocument>> RefDocuments { get; set; }

        /// <summary>
        /// Returns Status unchanged, since Status is already an int here.
        /// </summary>
        [NotMapped]
        public int StatusInt
        {
            get
            {
                return Status;
            }
        }

        [NotMapped]
        public int RunningNumberType { get; set; }

        [NotMapped]
        [DefaultValue("0")]
        public bool Reconciled { get; set; } // true = 1, false = 0

        [NotMapped]
        [DefaultValue(0)]
        public decimal PaymentWithHeld { get; set; }

        [NotMapped]
        public long? BankAccountId { get; set; }

        /// <summary>
        /// These two lack [NotMapped], so in this class they come from the query, while
        /// PurchaseTaxReportView ignores both.
        /// </summary>
        public decimal? RemainingCollected { get; set; }

        public RemainingCollectedType? RemainingCollectedType { get; set; } 
        [NotMapped]
        public DateTime? RunningModifiedOn { get; set; }
        [NotMapped]
        public decimal? DeductionAmount { get; set; }
        [NotMapped]
        public DeductionType? PaymentDeductionType { get; set; }
        [NotMapped]
        public DeductionType? DocumentDeductionType { get; set; }
        [NotMapped]
        public decimal ExemptAmount { get; set; }
        [NotMapped]
        public decimal VatableAmount { get; set; }
        [NotMapped]
        public decimal TotalAfterDiscount { get; set; }
        /// <summary>
        /// Mapped columns placed among [NotMapped] members. The region name does not change their
        /// mapping, and only this class carries currency data.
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
        [NotMapped]
        public bool IsMigrate { get; set; }

        /// <summary>
        /// Ignored here, unlike PurchaseTaxReportView, where ResetTransactionId is a column.
        /// </summary>
        [NotMapped]
        public long? ResetTransactionId { get; set; }

        /// <summary>
        /// Mapped despite sitting inside the Not Mapped region, because only the attribute decides
        /// mapping.
        /// </summary>
        public long? BatchTaxFilingId { get; set; }
        #endregion
    }

    /// <summary>
    /// Received-payment row that also implements the petty-cash, cheque, credit-card and
    /// other-channel payable interfaces. Each channel is linked by its own nullable id in the
    /// navigation region, so one row can carry any combination of them.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ReceivedPaymentReportView : IDocument,
                                                            IPayablePettyCashDocument,
                                                            IPayableDocument,
                                                            IPayableChequePaidDocument,
                                                            IPayableCreditCardPaidDocument,
                                                            IPayableOtherChannelDocument
    {
        [Key]
        [Column(Order = 0)]
        
        public Int64 Id { get; set; }
        public Int64 CompanyId { get; set; }
        public Int32 Status { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }
        public Boolean Published { get; set; }
        public Boolean Approved { get; set; }

        /// <summary>
        /// A string here, whereas PurchaseTaxReportView stores ApprovedBy as Int64.
        /// </summary>
        public string ApprovedBy { get; set; }
        public String DocumentId { get; set; }
        public String DocumentSerial { get; set; }
        public Int64 ContactId { get; set; }
        public Int64 CreatedBy { get; set; }
        public Decimal Value { get; set; }
        public Decimal Collected { get; set; }
        public Decimal Outstanding { get; set; }
        public String Name { get; set; }
        public Decimal WithHeld { get; set; }
        public String Remarks { get; set; }
        public DateTime? DueDate { get; set; }
        /// <summary>
        /// The expected, billing and receipt fields appear only in this class, so report code
        /// cannot read them through the other two views.
        /// </summary>
        public DateTime? ExpectedDate { get; set; }
        public DateTime? BillingDate { get; set; }
        public String ReceiptSerial { get; set; }
        public String ReceiptDocumentId { get; set; }
        public DateTime? ReceiptIssueDate { get; set; }
        public Int32? Withholding { get; set; }
        public Decimal? Charge { get; set; }
        public DateTime? DatePayment { get; set; }
        public String CheckNumber { get; set; }
        public String CheckBankId { get; set; }
        public Decimal? Tax { get; set; }
        public Int32 VatRate { get; set; }
        public PaymentMethod? MethodPayment { get; set; }
        public DateTime? CheckDatePaid { get; set; }
        public DateTime PublishedOn { get; set; }
        public Boolean IsDelete { get; set; }
        public String InternalNotes { get; set; }
        public Int64? GalleryId { get; set; }
        public Boolean IsVatInclusive { get; set; }
        public Int64? SalesId { get; set; }
        public String SalesName { get; set; }
        public Decimal RoundingAdjustment { get; set; }
        public String TransferBankId { get; set; }
        public DateTime DocumentDate { get; set; }
        public Int64? DocumentSerialNoPrefix { get; set; }
        public Boolean IsInlineVat { get; set; }
        public Boolean IsInlineDiscount { get; set; }
        public Decimal? VATValue { get; set; }
        public String NameLocal { get; set; }
        public String CompanyTaxid { get; set; }
        public String Branch { get; set; }
        public String Email { get; set; }
        public Int32 DocumentTypes { get; set; }
        public String BankAccountNumber { get; set; }
        public Decimal InlineVatValue { get; set; }
        public Decimal InlineDiscountValue { get; set; }
        public string Reference { get; set; }

        #region navigation property
        /// <summary>
        /// Scalar columns despite the region name. PettyCashName is a mapped string, and the ids
        /// below are the nullable links the channel interfaces use.
        /// </summary>
        public String PettyCashName { get; set; }

        public Nullable<long> PettyCashId { get; set; }

        public Nullable<long> ChequeId { get; set; }

        public Nullable<long> CreditCardId { get; set; }

        public Nullable<long> OtherChannelId { get; set; }

        public Contact Contact { get; set; }
        public Gallery Gallery { get; set; }

        #endregion

        #region Not Mapped
        [NotMapped]
        public List<DocumentReference> DocumentReferences { get; set; }

        /// <summary>
        /// The company bank account columns have no [NotMapped], so they are read from the query
        /// even though they sit inside the Not Mapped region.
        /// </summary>
        public string CompanyAccountNumber { get; set; }

        public Nullable<int> CompanyBankId { get; set; }

        public string CompanyBranch { get; set; }

        public string CompanyAccountName { get; set; }

        public Nullable<int> CompanyAccountType { get; set; }

        [NotMapped]
        public List<DocumentReference> ReferencedToMe { get; set; }

        [NotMapped]
        public List<DocumentReference> ReferencedByMe { get; set; }

        [NotMapped]
        public List<Tuple<IDocument, IMongoDocument>> RefDocuments { get; set; }

        [NotMapped]
        public int StatusInt
        {
            get
            {
                return Status;
            }
        }

        [NotMapped]
        public int RunningNumberType { get; set; }

        [NotMapped]
        [DefaultValue("0")]
        public bool Reconciled { get; set; } // true = 1, false = 0

        [NotMapped]
        [DefaultValue(0)]
        public decimal PaymentWithHeld { get; set; }

        /// <summary>
        /// Mapped here. AccountReceivableReportView marks BankAccountId [NotMapped], so the same
        /// interface member is filled from the database only in this class.
        /// </summary>
        public long? BankAccountId { get; set; }

        public decimal? RemainingCollected { get; set; }

        public RemainingCollectedType? RemainingCollectedType { get; set; }

        /// <summary>
        /// A mapped column, as it is in AccountReceivableReportView.
        /// </summary>
        public bool IsBatchDocument { get; set; }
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
        [NotMapped]
        public bool IsMigrate { get; set; }
        /// <summary>
        /// DeductionAmount and PaymentDeductionType are mapped in this class only.
        /// DocumentDeductionType stays [NotMapped] as in the other two.
        /// </summary>
        public decimal? DeductionAmount { get; set; }
        public DeductionType? PaymentDeductionType { get; set; }
        [NotMapped]
        public DeductionType? DocumentDeductionType { get; set; }

        /// <summary>
        /// Ignored by the mapping, matching AccountReceivableReportView.
        /// </summary>
        [NotMapped]
        public long? ResetTransactionId { get; set; }
        #endregion
    }
    #endregion
}
