/*
 * Carries a report row through the IDocument shape as plain auto-properties, with no Entity
 * Framework attributes or derived members. Contact and Gallery are ordinary properties next to
 * their ids, and nothing here loads them. Reference lists and calculated amounts remain null or
 * zero unless the code that fills the report sets them.
 */
using System;
using System.Collections.Generic;

namespace Dallanix.Data.Models
{
    public class SalesByProductReportView : IDocument
    {
        public long Id { get; set; }
        public string DocumentSerial { get; set; }
        public string DocumentId { get; set; }
        public long CompanyId { get; set; }
        public string Remarks { get; set; }
        public bool IsDelete { get; set; }
        public bool Approved { get; set; }
        public DateTime PublishedOn { get; set; }
        public DateTime DocumentDate { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }
        public int VatRate { get; set; }
        public DateTime? DueDate { get; set; }
        public decimal RoundingAdjustment { get; set; }
        public Gallery Gallery { get; set; }
        public long? GalleryId { get; set; }
        public Contact Contact { get; set; }
        public long ContactId { get; set; }
        public long CreatedBy { get; set; }
        public decimal Value { get; set; }
        public string InternalNotes { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// All three reference lists and RefDocuments start as null until assigned.
        /// </summary>
        public List<DocumentReference> DocumentReferences { get; set; }
        public List<DocumentReference> ReferencedToMe { get; set; }
        public List<DocumentReference> ReferencedByMe { get; set; }
        public List<Tuple<IDocument, Data.Mongo.IMongoDocument>> RefDocuments { get; set; }
        /// <summary>
        /// StatusInt holds whatever value is assigned, since no Status field backs it here.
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
        /// <summary>
        /// The members from here down satisfy IDocument and have no logic of their own. They start
        /// at language defaults.
        /// </summary>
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
}
