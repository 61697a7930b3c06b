/*
 * Entity for a sales invoice carrying document, payment, receipt, tax, foreign-currency and
 * partial-billing data, exposed to several document interfaces through plain properties and a few
 * small methods. Amounts such as Value, Collected, Outstanding, SubTotal and the VAT fields are
 * stored side by side and are not derived from one another here. Any code that changes one of them
 * must set the related ones itself. Two columns are computed by the database and are only read
 * back. The helper methods at the end turn the invoice into display keys, names and a JSON
 * summary; those that read Contact need it loaded.
 */
using System;
using System.Collections.Generic;
using Dallanix.Data;
using Core;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data
{
    public  class Invoice : Document, IPayableDocument, Core.HtmHelpers.IMatchPair, Interfaces.Document.IGLDocument, IEtaxDocument, Interfaces.Document.IForeignCurrencyDocument, Interfaces.IBatchTaxFilingItem, Interfaces.Document.IPartialWithUpdateInventory, Interfaces.Document.IPartialByQuantity, IPayableOtherChannelDocument
    {

        [Key]
        public long Id { get; set; }

        [Required]
        public InvoiceStatus Status { get; set; }

        /// <summary>
        /// StringLength(Int32.MaxValue) places no practical cap on this text column or on the
        /// others marked the same way.
        /// </summary>
        [StringLength(Int32.MaxValue)]
        public string Name { get; set; }

        /// <summary>
        /// The CURRENT_TIMESTAMP and "0" DefaultValue attributes in this class are metadata only,
        /// so a new instance still starts at DateTime.MinValue or false until code or the database
        /// sets a value.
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
        public  DateTime DocumentDate { get; set; }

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

        [DefaultValue("0")]
        public bool Reconciled { get; set; }

        [StringLength(Int32.MaxValue)]
        public string ApprovedImageUrl { get; set; }

        [Required]
        [StringLength(Int32.MaxValue)]
        public string DocumentId { get; set; }

        [Required]
        [StringLength(50)]
        public string DocumentSerial { get; set; }

        /// <summary>
        /// Value, Collected and Outstanding are independent stored columns, and nothing in this
        /// class keeps Outstanding equal to Value minus Collected. A payment that changes Collected
        /// leaves Outstanding as it was unless the caller sets it too.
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
        /// The Column attribute maps PaymentWithHeld to a column named WithHeld, so raw SQL and
        /// reports must use WithHeld.
        /// </summary>
        [DefaultValue(0)]
        [Column("WithHeld")]
        public decimal PaymentWithHeld { get; set; }

        [StringLength(Int32.MaxValue)]
        public string Remarks { get; set; }

        public DateTime? DueDate { get; set; }

        public DateTime? ExpectedDate { get; set; }

        public DateTime? BillingDate { get; set; }

        [StringLength(Int32.MaxValue)]
        public string ReceiptSerial { get; set; }

        [StringLength(Int32.MaxValue)]
        public string ReceiptDocumentId { get; set; }

        public DateTime? ReceiptIssueDate { get; set; }

        public PaymentMethod? MethodPayment { get; set; }

        public int? Withholding { get; set; }

        public decimal? Charge { get; set; }

        public DateTime? DatePayment { get; set; }

        [StringLength(50)]
        public string CheckNumber { get; set; }

        [StringLength(50)]
        public string CheckBankId { get; set; }

        public decimal? Tax { get; set; }

        /// <summary>
        /// VatRate is a plain int, while Tax, VatAmount and the computed VATValue are separate
        /// amounts; the class does not apply the rate to any of them.
        /// </summary>
        public int VatRate { get; set; }

        public DateTime? CheckDatePaid { get; set; }

        [StringLength(Int32.MaxValue)]
        public string SalesName { get; set; }

        [StringLength(50)]
        public string BankAccountNumber { get; set; }

        [StringLength(Int32.MaxValue)]
        public string TransferBankId { get; set; }

        [StringLength(Int32.MaxValue)]
        public string InternalNotes { get; set; }

        [Required]
        [DefaultValue(0)]
        public decimal RoundingAdjustment { get; set; }

        [StringLength(Int32.MaxValue)]
        public string DocumentSerialPOS { get; set; }

        public  bool IsInlineVat { get; set; }

        public  bool IsInlineDiscount { get; set; }
        /// <summary>
        /// ใช้ Database computed
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public long? DocumentSerialNoPrefix { get; set; }
        /// <summary>
        /// ใช้จาก database computed
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public decimal? VATValue { get; set; }




        public long? ResetTransactionId { get; set; }




        #region Foreign Key
        /// <summary>
        /// The required ids below are non-nullable longs, so a value of 0 still passes the Required
        /// check; the nullable ids use null for no link.
        /// </summary>
        [Required]
        public long CreatedBy { get; set; }

        [Required]
        public long CompanyId { get; set; }

        [Required]
        public long ContactId { get; set; }

        public long? ApprovedBy { get; set; }

        public long? ApprovedByClientId { get; set; }

        public long? SalesId { get; set; }

        public long? GalleryId { get; set; }

        public long? BankAccountId { get; set; }
        #endregion



        /// <summary>
        /// GetNameValue and ToJSON read Contact without a null check, so it must be loaded before
        /// either is called.
        /// </summary>
        public virtual Contact Contact { get; set; }

        public virtual Company Company { get; set; }

        public virtual User ApprovedByClient { get; set; }

        public virtual User ApprovedByUser { get; set; }

        public virtual User CreatedByUser { get; set; }

        public virtual User Sales { get; set; }

        public virtual Gallery Gallery { get; set; }


        //Field for mapping
        /// <summary>
        ///  ภาษีมูลค่าเพิ่ม
        /// </summary>
        public decimal InlineVatValue { get; set; }
        /// <summary>
        ///  ส่วนลด
        /// </summary>
        public decimal InlineDiscountValue { get; set; }

        /// <summary>
        /// สถานะ การคำนวนลูกหนี้ หรือ เจ้าหนี้
        /// </summary>
        public RuleCompileStatus RuleCompileStatus { get; set; }

        /// <summary>
        /// เงินเกินส่วน
        /// </summary>
        public decimal? RemainingCollected { get; set; }

        /// <summary>
        /// ประเภทเงินเกินส่วน
        /// </summary>
        public RemainingCollectedType? RemainingCollectedType { get; set; }

        /// <summary>
        ///  ประเภท running number
        /// </summary>
        public int RunningNumberType { get; set; }
        /// <summary>
        /// ใหม่
        /// </summary>
        public DateTime? RunningModifiedOn { get; set; }
        /// <summary>
        /// สถานะการส่ง e-tax email
        /// </summary>
        [DefaultValue(0)]
        public bool IsETaxEmailSent { get; set; }
        /// <summary>
        /// อีเมลล์ TaxInvoice ขาเข้า สถานะ True=Email Draft รอ action, False=ปกติ
        /// </summary>
        [DefaultValue(0)]
        public ETaxEmailStatus ETaxEmailStatus { get; set; }
        /// <summary>
        /// สถานะสกุลเงิน ต่างประเทศ
        /// </summary>
        public bool IsForeignCurrency { get; set; }

        /// <summary>
        /// สกุลเงิน
        /// </summary>
        public Currency? ForeignCurrency { get; set; }

        /// <summary>
        /// อัตราแลกเปลี่ยน
        /// </summary>
        public decimal? ExchangeRate { get; set; }

        /// <summary>
        /// ForeignValue and ExchangeRate are nullable, and nothing in this class requires them when
        /// IsForeignCurrency is true or converts ForeignValue into Value.
        /// </summary>
        public decimal? ForeignValue { get; set; }

        /// <summary>
        /// ExemptAmount, VatableAmount, TotalAfterDiscount and SubTotal are stored totals; this
        /// class does not compute them.
        /// </summary>
        public decimal ExemptAmount { get; set; }

        public decimal VatableAmount { get; set; }

        public decimal TotalAfterDiscount { get; set; }

        public decimal? DeductionAmount { get; set; }

        /// <summary>
        /// หัก ณ ที่จ่าย: ประเภทของการหัก บาท หรือ เปอร์เซ็น
        /// </summary>
        public DeductionType? PaymentDeductionType { get; set; }

        /// <summary>
        /// หัก ณ ที่จ่าย: ประเภทของการหัก บาท หรือ เปอร์เซ็น
        /// </summary>
        public DeductionType? DocumentDeductionType { get; set; }

        public decimal SubTotal { get; set; }

        public bool? IsPartialWithUpdateInventory { get; set; }
        /// <summary>
        /// BatchTaxFilingId is the foreign key named by the ForeignKey attribute on BatchTaxFiling,
        /// and null leaves the invoice with no related batch filing row.
        /// </summary>
        public long? BatchTaxFilingId { get; set; }

        [ForeignKey("BatchTaxFilingId")]
        public virtual BatchTaxFiling BatchTaxFiling { get; set; }
        /// <summary>
        /// These six nullable amounts are independent of SubTotal and TotalAfterDiscount, and null
        /// means no value was stored.
        /// </summary>
        public decimal? PartialOriginalSubTotal { get; set; }
        public decimal? PartialOriginalDiscountAmount { get; set; }
        public decimal? PartialOriginalDiscount { get; set; }
        public decimal? PartialOriginalDiscountPercentage { get; set; }
        public decimal? PartialOriginalTotalAfterDiscount { get; set; }
        public decimal? PartialOriginalGrandTotal { get; set; }
        public string SaleAndPurchaseChannel { get; set; }
        public long? OtherChannelId { get; set; }
        /// <summary>
        /// No constructor creates the three DocumentReference lists, so they start as null and must
        /// be assigned before items are added.
        /// </summary>
        public List<DocumentReference> DocumentReferences { get; set; }
        public List<DocumentReference> ReferencedToMe { get; set; }
        public List<DocumentReference> ReferencedByMe { get; set; }

        public List<Tuple<IDocument, Mongo.IMongoDocument>> RefDocuments { get; set; }

        /// <summary>
        /// StatusInt has no setter and casts Status on every read; for example, a Status whose
        /// underlying value is 2 yields 2.
        /// </summary>
        public int StatusInt { get { return (int)this.Status; } }

        public int RefDocumentStatus { get; set; }
        public string RefDocumentStatusString { get; set; }
        public bool IsReCalculate { get; set; }
        /// <summary>
        /// สถานะประเภทการรับชำระ
        /// </summary>
        [DefaultValue("1")]
        public PartialPaymentMethod? PartialPaymentMethod { get; set; }

        public decimal? VatAmount { get; set; }
        public bool IsMigrate { get; set; }

        /// <summary>
        /// Render always returns an empty string, so callers get no markup from an invoice.
        /// </summary>
        public string Render()
        {
            return string.Empty;
        }
        /// <summary>
        /// Returns PublishedOn boxed as object, so any comparison a caller makes on the result
        /// orders by publish date.
        /// </summary>
        public object GetOrderByKeyValue()
        {
            return PublishedOn;
        }

        /// <summary>
        /// Joins the contact's local name, a fixed separator literal and the invoice Name. A null
        /// Name adds nothing, while a null Contact throws NullReferenceException.
        /// </summary>
        public string GetNameValue()
        {
            return Contact.NameLocal + "&lt;br /&gt;" + Name;
        }

        /// <summary>
        /// Returns Id as text; for example, Id 1057 gives "1057".
        /// </summary>
        public string GetKeyValue()
        {
            return this.Id.ToString();
        }

        /// <summary>
        /// Builds an anonymous object in which key is DocumentSerial, value is the publish date,
        /// amount is the invoice Value and type is always FinancialTransactionType.Advance,
        /// whatever the invoice status.
        /// </summary>
        public object ToJSON()
        {
            return new
            {
                key = this.DocumentSerial,
                value = this.PublishedOn,
                nameValue = this.Contact.NameLocal,
                nameKey = this.Name,
                type = FinancialTransactionType.Advance,
                amount = this.Value,
                id = this.Id
            };
        }

        /// <summary>
        /// Serializes the ToJSON result with CustomJavaScriptSerializer, so it has the same need
        /// for a loaded Contact.
        /// </summary>
        public string ToJSONString()
        {
            return CustomJavaScriptSerializer.Serialize(this.ToJSON());
        }
    }
}
