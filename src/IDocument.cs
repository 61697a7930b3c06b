using Dallanix.Data.Mongo;
using MongoDB.Bson;
using System;
using System.Collections.Generic;

namespace Dallanix.Data
{
    /// <summary>
    /// Interface contract of a Database Entity for any document implementation on Next Gen base system.
    /// </summary>
    public interface IDocument
    {
        /// <summary>
        ///Primary key.
        /// </summary>
        long Id { get; set; }

        /// <summary>
        /// Doc running number, the suffix format after the prefix.
        /// </summary>
        string DocumentSerial { get; set; }

        /// <summary>
        /// Formatted readable serial code.
        /// </summary>
        string DocumentId { get; set; }

        /// <summary>
        /// Free text shown with the document.
        /// </summary>
        string Remarks { get; set; }

        /// <summary>
        /// Flag if it has been deleted.
        /// </summary>
        bool IsDelete { get; set; }

        /// <summary>
        /// Flag if it has been approved.
        /// </summary>
        bool Approved { get; set; }

        /// <summary>
        /// User posted date.
        /// </summary>
        DateTime PublishedOn { get; set; }
        
        /// <summary>
        /// Effective date of the document, its date that we can change, user
        /// viewable date.
        /// </summary>
        DateTime DocumentDate { get; set; }

        /// <summary>
        /// Time created.
        /// </summary>
        DateTime CreatedOn { get; set; }

        /// <summary>
        /// Time modified.
        /// </summary>
        DateTime ModifiedOn { get; set; }
        
        /// <summary>
        /// Document VAT rates.
        /// </summary>
        int VatRate { get; set; }

        /// <summary>
        /// Due date.
        /// </summary>
        DateTime? DueDate { get; set; }

        /// <summary>
        /// Company
        /// </summary>
        long CompanyId { get; set; }

        /// <summary>
        /// Created By UserId
        /// </summary>
        long CreatedBy { get; set; }

        /// <summary>
        /// Retrieves the summation of the documents Line Item value.
        /// </summary>

        decimal Value { get; set; }

        /// <summary>
        /// Common field, internal usages, only visible on system wide list.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Common field, internal usages, only visible on system wide list.
        /// </summary>
        string InternalNotes { get; set; }

        /// <summary>
        /// System remainder, if any.
        /// </summary>
        decimal RoundingAdjustment { get; set; }

        /// <summary>
        /// File upload
        /// </summary>
        Gallery Gallery { get; set; }

        /// <summary>
        /// File upload
        /// </summary>
        long? GalleryId { get; set; }

        /// <summary>
        /// Related Contact of the document.
        /// </summary>
        Contact Contact { get; set; }

        /// <summary>
        /// Contact Representation.
        /// </summary>
        long ContactId { get; set; }
        
        /// <summary>
        /// References in both directions; ReferencedToMe and ReferencedByMe split this by
        /// direction.
        /// </summary>
        List<DocumentReference> DocumentReferences { get; set; }

        #region vary in field type
        /// <summary>
        /// Common field, for referring the the parent document, can be null if not has reference.
        /// </summary>
        List<DocumentReference> ReferencedToMe { get; set; }
        /// <summary>
        /// Common field, for referring the the parent document, can be null if not has reference.
        /// </summary>
        List<DocumentReference> ReferencedByMe { get; set; }
        /// <summary>
        /// For referencing specific documents with Internal Purpose , not stored in DB.
        /// </summary>
        List<Tuple<IDocument, IMongoDocument>> RefDocuments { get; set; }

        #endregion
        
        /// <summary>
        /// Read-only numeric status. Each implementation maps its own status enum onto this
        /// integer.
        /// </summary>
        int StatusInt { get; }

        /// <summary>
        /// Determines if invoice is discounted per specific line items or no.
        /// </summary>
        bool IsInlineDiscount { get; set; }
        /// <summary>
        /// Determines if invoice has vatted per specific line items or no.
        /// </summary>
        bool IsInlineVat { get; set; }

        /// <summary>
        /// Nullable: null means no VAT has been computed yet, which differs from zero VAT.
        /// </summary>
        decimal? VATValue { get; set; }

        /// <summary>
        /// Optional prefix key for the running number. Null means DocumentSerial stands alone.
        /// </summary>
        long? DocumentSerialNoPrefix { get; set; }

        /// <summary>
        /// Nullable withholding or tax amount; null means not applied.
        /// </summary>
        decimal? Tax { get; set; }

        /// <summary>
        /// Sum of per-line VAT; only meaningful when IsInlineVat is true.
        /// </summary>
        decimal InlineVatValue { get; set; }

        /// <summary>
        /// Sum of per-line discounts; only meaningful when IsInlineDiscount is true.
        /// </summary>
        decimal InlineDiscountValue { get; set; }

        /// <summary>
        /// Publish flag, separate from PublishedOn, which still holds a date when this is false.
        /// </summary>
        bool Published { get; set; }

        /// <summary>
        /// When true, line prices already include VAT, so VAT is split out of the total instead of
        /// added to it.
        /// </summary>
        bool IsVatInclusive { get; set; }

        /// <summary>
        /// Running-number scheme code and the time it last changed; the two are read together when
        /// issuing serials.
        /// </summary>
        int RunningNumberType { get; set; }
        DateTime? RunningModifiedOn { get; set; }

        /// <summary>
        /// Portion of the subtotal that carries no VAT.
        /// </summary>
        decimal ExemptAmount { get; set; }

        /// <summary>
        /// Portion of the subtotal that VAT is charged on.
        /// </summary>
        decimal VatableAmount { get; set; }

        /// <summary>
        /// SubTotal minus document discount.
        /// </summary>
        decimal TotalAfterDiscount { get; set; }

        /// <summary>
        /// Line totals before document-level discount.
        /// </summary>
        decimal SubTotal { get; set; }

        /// <summary>
        /// Set to request totals be recomputed on save.
        /// </summary>
        bool IsReCalculate { get; set; }

        /// <summary>
        /// Null when the document is not paid in parts.
        /// </summary>
        PartialPaymentMethod? PartialPaymentMethod { get; set; }

        /// <summary>
        /// Nullable VAT amount kept alongside VATValue.
        /// </summary>
        decimal? VatAmount { get; set; }

        /// <summary>
        /// Marks rows brought in by migration rather than created in the app.
        /// </summary>
        bool IsMigrate { get; set; }

        /// <summary>
        /// Set when a reset transaction touched this document; null otherwise.
        /// </summary>
        long? ResetTransactionId { get; set; }
    }
}
