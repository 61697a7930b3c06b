/*
 * Expense document entity: one expense for a company, with vendor, amount, VAT, payment, cheque
 * and settlement fields, plus links to a category, a contact, a gallery and a tax filing batch.
 * Many [NotMapped] fields hold values that are not stored in the table. The helper methods serve
 * list views: GetNameValue builds an HTML label from the contact and category, ToJSON packs the
 * row into a fixed anonymous shape, and ToJSONString serializes that shape.
 */
using System;
using System.Collections.Generic;
using Dallanix.Data.Interfaces.Document;
using Dallanix.Data.Interfaces;
using Dallanix.Data.Mongo;
using System.ComponentModel.DataAnnotations.Schema;
using Dallanix.Data.Models;
using Core;
using Core.HtmHelpers;
using System.ComponentModel.DataAnnotations;

namespace Dallanix.Data
{
    using System.ComponentModel;
    public class ExpenseList : IMatchPair, IDocument, IPayableDocument, IGLDocument, IHasSupplierInvoice, IBatchTaxFilingItem, IPayablePettyCashDocument, IPayableChequePaidDocument, IPayableCreditCardPaidDocument, IPayableOtherChannelDocument
    {
        [Key]
        [Column(Order = 0)]
        public long Id { get; set; }
        public Nullable<long> VendorCompanyId { get; set; }
        public long CompanyId { get; set; }
        public ExpenseStatus Status { get; set; }
        public string ReceiptImage { get; set; }
        public decimal Value { get; set; }
        public string Description { get; set; }
        public long ExpenseCategoryId { get; set; }
        public string DocumentSerial { get; set; }
        public string DocumentId { get; set; }
        public System.DateTime PublishedOn { get; set; }
        public System.DateTime ExpenseDate { get; set; }
        public System.DateTime DocumentDate { get; set; }
        public System.DateTime CreatedOn { get; set; }
        public long CreatedBy { get; set; }
        public System.DateTime ModifiedOn { get; set; }
        public bool Published { get; set; }
        public bool Approved { get; set; }
        public long ApprovedBy { get; set; }
        public string Remarks { get; set; }
        public bool IsTax { get; set; }
        public bool IsDelete { get; set; }
        public bool TaxRefundable { get; set; }
        public Nullable<long> GalleryId { get; set; }
        public bool Reconciled { get; set; }
        /// <summary>
        /// Stored in the ContactId column; the unmapped ContactId property further down wraps this
        /// nullable value as a plain long.
        /// </summary>
        [Column("ContactId")]
        public Nullable<long> NullableContactId { get; set; }
        [StringLength(50)]
        public string BankAccountNumber { get; set; }
        public bool IsVatInclusive { get; set; }
        public PaymentMethod? MethodPayment { get; set; }
        public string VendorName { get; set; }
        public string AddressLocal { get; set; }
        public string AddressLocalLine2 { get; set; }
        public string AddressLocalLine3 { get; set; }
        public string CompanyTaxId { get; set; }
        public string Branch { get; set; }
        public int VatRate { get; set; }
        public decimal ValueIncludeVat { get; set; }
        public decimal? VatAmount { get; set; }
        /// <summary>
        /// The database computes this value: Entity Framework reads it back after insert and update
        /// and never writes it.
        /// </summary>
        [DatabaseGeneratedAttribute(DatabaseGeneratedOption.Computed)]
        public long? DocumentSerialNoPrefix { get; set; }
        public int? Withholding { get; set; }
        public decimal? Charge { get; set; }
        public DateTime? DatePayment { get; set; }
        [StringLength(50)]
        public string CheckNumber { get; set; }
        [StringLength(Int32.MaxValue)]
        public string CheckBankId { get; set; }
        public DateTime? CheckDatePaid { get; set; }
        [StringLength(Int32.MaxValue)]
        public string TransferBankId { get; set; }
        /// <summary>
        /// DefaultValue(0) is metadata only; these decimals start at 0 because that is the default
        /// for decimal, not because of the attribute.
        /// </summary>
        [Required]
        [DefaultValue(0)]
        public decimal Collected { get; set; }
        [Required]
        [DefaultValue(0)]
        public decimal Outstanding { get; set; }
        /// <summary>
        /// Maps to the WithHeld column even though the property is named PaymentWithHeld.
        /// </summary>
        [Required]
        [DefaultValue(0)]
        [Column("WithHeld")]
        public decimal PaymentWithHeld { get; set; }
        public long? ResetTransactionId { get; set; }
        public long? BankAccountId { get; set; }
        public RuleCompileStatus RuleCompileStatus { get; set; }
        public decimal? RemainingCollected { get; set; }
        public RemainingCollectedType? RemainingCollectedType { get; set; }

        [ForeignKey("CompanyId")]
        public virtual Company Company { get; set; }
        [ForeignKey("VendorCompanyId")]
        public virtual Company VendorCompany { get; set; }
        /// <summary>
        /// Not stored, so it stays null unless code assigns it.
        /// </summary>
        [NotMapped]
        public ExpenseVendor Vendor { get; set; }
        [ForeignKey("ExpenseCategoryId")]
        public virtual ExpenseCategory ExpenseCategory { get; set; }
        public virtual Gallery Gallery { get; set; }
        [ForeignKey("NullableContactId")]
        public virtual Contact Contact { get; set; }
        /// <summary>
        /// Stored as a plain int here, whereas DocumentSerialTicket uses the RunningNumberType enum
        /// under the same name.
        /// </summary>
        public int RunningNumberType { get; set; }
        public DateTime? RunningModifiedOn { get; set; }
        public decimal ExemptAmount { get; set; }
        public decimal VatableAmount { get; set; }
        public decimal TotalAfterDiscount { get; set; }
        public DateTime? DueDate { get; set; }
        public decimal SubTotal { get; set; }
        public virtual ICollection<PayrollDetail> PayrollDetail { get; set; }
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
        /// These lists are not virtual, so they are never lazy-loaded, and they are null on a new
        /// instance.
        /// </summary>
        public List<DocumentReference> DocumentReferences { get; set; }
        public List<DocumentReference> ReferencedToMe { get; set; }
        public List<DocumentReference> ReferencedByMe { get; set; }
        public List<Tuple<IDocument, IMongoDocument>> RefDocuments { get; set; }

        /// <summary>
        /// Has no setter, so Entity Framework does not map it; each read casts the current Status
        /// to its underlying int.
        /// </summary>
        public int StatusInt
        {
            get
            {
                return (int)Status;
            }
        }
        public PartialPaymentMethod? PartialPaymentMethod { get; set; }
        public int RefDocumentStatus { get; set; }
        public string RefDocumentStatusString { get; set; }
        public bool IsReCalculate { get; set; }
        public decimal InlineVatValue { get; set; }
        public decimal InlineDiscountValue { get; set; }
        public bool IsMigrate { get; set; }
        /// <summary>
        /// Like DocumentSerialNoPrefix, this value comes from the database and is read back, never
        /// written.
        /// </summary>
        [DatabaseGeneratedAttribute(DatabaseGeneratedOption.Computed)]
        public decimal? VATValue { get; set; }
        [NotMapped]
        public decimal? DeductionAmount { get; set; }
        [NotMapped]
        public DeductionType? PaymentDeductionType { get; set; }
        [NotMapped]
        public DeductionType? DocumentDeductionType { get; set; }
        public bool IsInlineDiscount { get; set; }
        public bool IsInlineVat { get; set; }
        /// <summary>
        /// Translates between 0 and null: ContactId = 5 stores 5, ContactId = 0 stores null in
        /// NullableContactId, and a null column reads back as 0.
        /// </summary>
        [NotMapped]
        public long ContactId { get { return this.NullableContactId ?? 0; } set { if (value == 0) { this.NullableContactId = null; } else { this.NullableContactId = value; } } }
        [NotMapped]
        public decimal ValueExcludeVat { get; set; }
        [NotMapped]
        public decimal RoundingAdjustment { get; set; }
        public string Name { get; set; }
        [NotMapped]
        public string InternalNotes { get; set; }
        [NotMapped]
        public decimal? Tax { get; set; }

        /// <summary>
        /// List ordering uses the publish date, returned boxed as object.
        /// </summary>
        public object GetOrderByKeyValue()
        {
            return PublishedOn;
        }
        /// <summary>
        /// Needs ExpenseCategory loaded, because its Name is read without a null check; Contact may
        /// be null. With contact Acme, category Travel and description Taxi, the result is "Acme
        /// (Travel)&lt;br/&gt;Taxi"; without a contact it is "Travel&lt;br/&gt;Taxi".
        /// </summary>
        public string GetNameValue()
        {
            var name = this.Contact != null ? this.Contact.NameLocal : string.Empty;
            name = name != string.Empty ? name + " (" + this.ExpenseCategory.Name + ")" : this.ExpenseCategory.Name;
            return name + "<br/>" + Description;
        }
        public string GetKeyValue()
        {
            return Id.ToString();
        }

        /// <summary>
        /// Returns an anonymous object with the keys name1, date1, name2, remarks, transType, value
        /// and id. transType is always Expense, and name2 carries the HTML from GetNameValue, so
        /// ExpenseCategory must be loaded here too.
        /// </summary>
        public object ToJSON()
        {
            return new { name1 = DocumentSerial, date1 = PublishedOn, name2 = GetNameValue(), remarks = Description, transType = FinancialTransactionType.Expense, value = Value, id = Id };
        }
        /// <summary>
        /// Serializes the object returned by ToJSON rather than the entity itself.
        /// </summary>
        public string ToJSONString()
        {
            return CustomJavaScriptSerializer.Serialize(this.ToJSON());
        }
        /// <summary>
        /// This type does not provide rendering, so every call throws NotSupportedException.
        /// </summary>
        public string Render()
        {
            throw new NotSupportedException();
        }
    }
}
