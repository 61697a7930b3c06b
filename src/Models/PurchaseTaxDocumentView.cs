/*
 * Entity Framework entity mapped to the PurchaseTaxDocumentView table, describing a purchase
 * document for tax purposes: its contact, serial, amounts, VAT, payment and check details, and
 * supplier invoice fields. Properties marked NotMapped are neither loaded from nor saved to the
 * table. They exist only on the object and hold document references, related documents and extra
 * figures.
 */
namespace Dallanix.Data.Models
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Runtime.Serialization;
    using Dallanix.Data;
    using Dallanix.Data.Mongo;

    [Serializable]
    [DataContract]
    [Table("PurchaseTaxDocumentView")]
    public class PurchaseTaxDocumentView
    {
        /// <summary>
        /// Id is the sole key, and Column Order 0 sets its position among key columns.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        public long Id { get; set; }
        public long CompanyId { get; set; }
        /// <summary>
        /// Nullable, so a document need not belong to a batch tax filing.
        /// </summary>
        public Nullable<long> BatchTaxFilingId { get; set; }
        public int Status { get; set; }
        public System.DateTime CreatedOn { get; set; }
        public System.DateTime ModifiedOn { get; set; }
        public bool Approved { get; set; }
        public string DocumentId { get; set; }
        public string DocumentSerial { get; set; }
        public long ContactId { get; set; }
        public long CreatedBy { get; set; }
        /// <summary>
        /// Value, Collected and Outstanding are separate columns, and this class does not derive
        /// Outstanding from the other two.
        /// </summary>
        public decimal Value { get; set; }
        public decimal Collected { get; set; }
        public decimal Outstanding { get; set; }
        public string Name { get; set; }
        public decimal WithHeld { get; set; }
        public string Remarks { get; set; }
        public Nullable<System.DateTime> DueDate { get; set; }
        public Nullable<decimal> Charge { get; set; }
        public Nullable<System.DateTime> DatePayment { get; set; }
        public string CheckNumber { get; set; }
        public string CheckBankId { get; set; }
        public int VatRate { get; set; }
        public Nullable<System.DateTime> CheckDatePaid { get; set; }
        public System.DateTime PublishedOn { get; set; }
        public bool IsDelete { get; set; }
        public string InternalNotes { get; set; }
        public bool IsVatInclusive { get; set; }
        public decimal RoundingAdjustment { get; set; }
        public string TransferBankId { get; set; }
        public System.DateTime DocumentDate { get; set; }
        public Nullable<long> DocumentSerialNoPrefix { get; set; }
        public bool IsInlineVat { get; set; }
        public bool IsInlineDiscount { get; set; }
        public Nullable<decimal> VATValue { get; set; }
        public string NameLocal { get; set; }
        public string CompanyTaxid { get; set; }
        public string Branch { get; set; }
        public string BranchCode { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// The document type is held as a plain int rather than an enum.
        /// </summary>
        public int DocumentTypes { get; set; }
        public decimal InlineVatValue { get; set; }
        public decimal InlineDiscountValue { get; set; }
        public string Reference { get; set; }
        public string SupplierInvoiceDocumentSerial { get; set; }
        public Nullable<System.DateTime> SupplierInvoiceDocumentDate { get; set; }
        public string SupplierInvoiceContactName { get; set; }

        /// <summary>
        /// Contact navigation, paired with ContactId by the Entity Framework naming convention.
        /// </summary>
        public Contact Contact { get; set; }
        public Gallery Gallery { get; set; }

        /// <summary>
        /// These three reference lists are not mapped and start null.
        /// </summary>
        [NotMapped]
        public List<DocumentReference> DocumentReferences { get; set; }
        [NotMapped]
        public List<DocumentReference> ReferencedToMe { get; set; }
        [NotMapped]
        public List<DocumentReference> ReferencedByMe { get; set; }
        /// <summary>
        /// Each tuple pairs an IDocument with an IMongoDocument; the list is null until assigned.
        /// </summary>
        [NotMapped]
        public List<Tuple<IDocument, IMongoDocument>> RefDocuments { get; set; }
        [NotMapped]
        public int RunningNumberType { get; set; }
        /// <summary>
        /// DefaultValue is metadata only and does not initialise a property, so Reconciled starts
        /// false from the bool default and PaymentWithHeld starts at 0.
        /// </summary>
        [NotMapped]
        [DefaultValue("0")]
        public bool Reconciled { get; set; }
        [NotMapped]
        [DefaultValue(0)]
        public decimal PaymentWithHeld { get; set; }
        [NotMapped]
        public Nullable<System.DateTime> RunningModifiedOn { get; set; }
        [NotMapped]
        public decimal ExemptAmount { get; set; }
        /// <summary>
        /// VatableAmount has no NotMapped, so unlike ExemptAmount it is read from and written to a
        /// column of the table.
        /// </summary>
        public decimal VatableAmount { get; set; }
        [NotMapped]
        public decimal TotalAfterDiscount { get; set; }
        [NotMapped]
        public int RefDocumentStatus { get; set; }
        [NotMapped]
        public string RefDocumentStatusString { get; set; }
        [NotMapped]
        public Nullable<int> BankAccountType { get; set; }
        [NotMapped]
        public decimal SubTotal { get; set; }
        [NotMapped]
        public bool IsReCalculate { get; set; }
        /// <summary>
        /// The nullable enums and amounts from here on start null until assigned.
        /// </summary>
        [NotMapped]
        public Nullable<Dallanix.Data.PartialPaymentMethod> PartialPaymentMethod { get; set; }
        [NotMapped]
        public Nullable<decimal> VatAmount { get; set; }
        [NotMapped]
        public bool IsMigrate { get; set; }
        [NotMapped]
        public Nullable<decimal> DeductionAmount { get; set; }
        /// <summary>
        /// The deduction type is kept twice as independent nullable fields, once for the payment
        /// and once for the document.
        /// </summary>
        [NotMapped]
        public Nullable<Dallanix.Data.DeductionType> PaymentDeductionType { get; set; }
        [NotMapped]
        public Nullable<Dallanix.Data.DeductionType> DocumentDeductionType { get; set; }
        [NotMapped]
        public Nullable<long> ResetTransactionId { get; set; }
    }

}
