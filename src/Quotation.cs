/*
 * Defines the quotation entity: its approval, customer and salesperson links, VAT and total
 * breakdowns, and foreign-currency values. Beyond Document it implements only
 * IForeignCurrencyDocument and has no payment fields such as Collected or Outstanding. The
 * constructor starts IsDeposit at false, and StatusInt exposes Status as an integer.
 */
using Dallanix.Data.Interfaces.Document;
using Dallanix.Data.Mongo;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel;

namespace Dallanix.Data
{
    public class Quotation : Document, IForeignCurrencyDocument
    {
        public bool Approved { get; set; }

        public long? ApprovedBy { get; set; }
        /// <summary>
        /// No ForeignKey attributes in this class: InvoicingEntities.OnModelCreating pairs the
        /// navigations with their ids (ApprovedByUser with ApprovedBy, CreatedByUser with CreatedBy).
        /// </summary>
        public virtual User ApprovedByClient { get; set; }
        public long? ApprovedByClientId { get; set; }

        public virtual User ApprovedByUser { get; set; }

        public string ApprovedImageUrl { get; set; }

        public virtual Company Company { get; set; }

        /// <summary>
        /// Required on a non-nullable long cannot fail, so a CompanyId of 0 passes validation; the
        /// same holds for ContactId and CreatedBy.
        /// </summary>
        [Required]
        public long CompanyId { get; set; }

        public virtual Contact Contact { get; set; }

        [Required]
        public long ContactId { get; set; }

        [Required]
        public long CreatedBy { get; set; }

        public virtual User CreatedByUser { get; set; }

        /// <summary>
        /// The CURRENT_TIMESTAMP text in DefaultValue is metadata that EF6 does not apply; unset
        /// dates remain DateTime.MinValue.
        /// </summary>
        [Required]
        [DefaultValue("CURRENT_TIMESTAMP")]
        public DateTime CreatedOn { get; set; }

        [Required]
        [DefaultValue("CURRENT_TIMESTAMP")]
        public DateTime DocumentDate { get; set; }

        public string DocumentId { get; set; }

        public string DocumentSerial { get; set; }

        /// <summary>
        /// The database computes this value; EF skips it when writing and reads it back after
        /// saving.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public long? DocumentSerialNoPrefix { get; set; }

        public DateTime? DueDate { get; set; }

        public DateTime? ExpectedDate { get; set; }

        public virtual Gallery Gallery { get; set; }

        public long? GalleryId { get; set; }

        public long Id { get; set; }

        public string InternalNotes { get; set; }

        public bool IsDelete { get; set; }

        public bool IsInlineDiscount { get; set; }

        public bool IsInlineVat { get; set; }

        public bool IsVatInclusive { get; set; }

        [Required]
        [DefaultValue("CURRENT_TIMESTAMP")]
        public DateTime ModifiedOn { get; set; }

        public string Name { get; set; }

        public bool Published { get; set; }

        [Required]
        [DefaultValue("CURRENT_TIMESTAMP")]
        public DateTime PublishedOn { get; set; }

        public string Remarks { get; set; }

        public long? ResetTransactionId { get; set; }

        public decimal RoundingAdjustment { get; set; }

        /// <summary>
        /// SalesName is an ordinary stored string, and nothing here updates it when SalesId or
        /// Sales changes.
        /// </summary>
        public virtual User Sales { get; set; }

        public long? SalesId { get; set; }

        public string SalesName { get; set; }

        public QuotationStatus Status { get; set; }

        public decimal? Tax { get; set; }

        public decimal Value { get; set; }

        /// <summary>
        /// This is a nullable bool, so a stored null is possible even though new objects start at
        /// false.
        /// </summary>
        [DefaultValue(false)]
        public bool? IsDeposit { get; set; }

        public int VatRate { get; set; }

        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public decimal? VATValue { get; set; }

        public decimal InlineVatValue { get; set; }

        public decimal InlineDiscountValue { get; set; }

        public int RunningNumberType { get; set; }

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
        /// Sets IsDeposit to false on every new instance; EF assigns stored values after
        /// construction, so a row holding null still loads as null.
        /// </summary>
        public Quotation()
        {
            this.IsDeposit = false;
        }

        public List<DocumentReference> DocumentReferences { get; set; }


        public List<DocumentReference> ReferencedToMe { get; set; }
        public List<DocumentReference> ReferencedByMe { get; set; }

        /// <summary>
        /// Each tuple pairs a relational IDocument with an IMongoDocument; the list is not virtual,
        /// so it is never lazy-loaded.
        /// </summary>
        public List<Tuple<IDocument, IMongoDocument>> RefDocuments { get; set; }

        /// <summary>
        /// This is get-only and so not mapped; it returns the integer value behind Status.
        /// </summary>
        public int StatusInt
        {
            get
            {
                return (int)Status;
            }
        }

        public bool IsReCalculate { get; set; }

        public PartialPaymentMethod? PartialPaymentMethod { get; set; }

        /// <summary>
        /// VatAmount is an ordinary stored value, separate from the database-computed VATValue, and
        /// nothing here keeps the two equal.
        /// </summary>
        public decimal? VatAmount { get; set; }

        public bool IsMigrate { get; set; }

    }
}
