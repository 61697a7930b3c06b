/*
 * Models one receipt as stored in the relational database: scalar columns with validation and
 * default-value attributes, foreign-key ids next to their navigation properties, members kept only
 * in memory, and ToJSON, which flattens a loaded receipt into a key/value entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data
{
    /// <summary>
    /// A receipt row in the relational store, mapped like Invoice: Company, Contact and the
    /// creating user are required, the approvers, sales person and gallery optional. The reference
    /// lists and RefDocument* members are ignored by the mapping.
    /// </summary>
    public class Receipt : Document, IDocument
    {
        [Key]
        public long Id { get; set; }

        [Required]
        public ReceiptStatus Status { get; set; }

        [StringLength(Int32.MaxValue)]
        public string Name { get; set; }

        /// <summary>
        /// DefaultValueAttribute only carries the text as metadata and assigns nothing, so a
        /// Receipt built in C# starts with DateTime.MinValue in each of these four dates.
        /// [Required] on a non-nullable DateTime never fails validation, so an unset date is not
        /// caught and only the caller fills it in.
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
        public DateTime DocumentDate { get; set; }

        /// <summary>
        /// The string "0" is metadata only: these flags start false because that is the C# default
        /// for bool, and [Required] on a bool can never fail.
        /// </summary>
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

        /// <summary>
        /// StringLength(Int32.MaxValue) sets no practical length limit. [Required] still rejects
        /// null and, by default, an empty string.
        /// </summary>
        [Required]
        [StringLength(Int32.MaxValue)]
        public string DocumentId { get; set; }

        /// <summary>
        /// Validation rejects a serial longer than 50 characters, so a 51-character serial fails
        /// while one of 50 passes.
        /// </summary>
        [Required]
        [StringLength(50)]
        public string DocumentSerial { get; set; }

        [Required]
        [DefaultValue(0)]
        public decimal Value { get; set; }

        [StringLength(Int32.MaxValue)]
        public string Remarks { get; set; }

        [StringLength(Int32.MaxValue)]
        public string InternalNotes { get; set; }

        public DateTime? DueDate { get; set; }

        public decimal? Tax { get; set; }

        public int VatRate { get; set; }

        [Required]
        [DefaultValue(0)]
        public decimal RoundingAdjustment { get; set; }

        public bool IsInlineVat { get; set; }

        public bool IsInlineDiscount { get; set; }

        /// <summary>
        /// Computed columns are read back from the database after each insert and update and are
        /// never written by EF, so a value set here in C# is not saved.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public long? DocumentSerialNoPrefix { get; set; }

        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public decimal? VATValue { get; set; }

        public long? ResetTransactionId { get; set; }

        #region Foreign Key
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
        #endregion

        public virtual Contact Contact { get; set; }

        public virtual Company Company { get; set; }

        public virtual User ApprovedByClient { get; set; }

        public virtual User ApprovedByUser { get; set; }

        public virtual User CreatedByUser { get; set; }

        public virtual User Sales { get; set; }

        public virtual Gallery Gallery { get; set; }

        public decimal InlineVatValue { get; set; }

        public decimal InlineDiscountValue { get; set; }

        /// <summary>
        /// Running-number scheme, stored as (int)RunningNumberType.
        /// </summary>
        public int RunningNumberType { get; set; }

        public DateTime? RunningModifiedOn { get; set; }

        public decimal ExemptAmount { get; set; }

        public decimal VatableAmount { get; set; }

        public decimal TotalAfterDiscount { get; set; }

        public decimal SubTotal { get; set; }

        /// <summary>
        /// The three reference lists have no initializer and start null. Adding to one before a
        /// list is assigned throws NullReferenceException.
        /// </summary>
        public List<DocumentReference> DocumentReferences { get; set; }
        public List<DocumentReference> ReferencedToMe { get; set; }
        public List<DocumentReference> ReferencedByMe { get; set; }

        /// <summary>
        /// Each entry pairs an IDocument with a Mongo.IMongoDocument. Like the lists above, this
        /// list starts null.
        /// </summary>
        public List<Tuple<IDocument, Mongo.IMongoDocument>> RefDocuments { get; set; }

        /// <summary>
        /// Casts Status to its underlying int on every read, so a status member declared with value
        /// 2 gives 2. Having no setter, it cannot be assigned.
        /// </summary>
        public int StatusInt { get { return (int)this.Status; } }

        public int RefDocumentStatus { get; set; }
        public string RefDocumentStatusString { get; set; }
        public bool IsReCalculate { get; set; }

        public PartialPaymentMethod? PartialPaymentMethod { get; set; }

        public decimal? VatAmount { get; set; }
        public bool IsMigrate { get; set; }

        /// <summary>
        /// Always reports type FinancialTransactionType.Advance, whatever Status holds, and amount
        /// is Value rather than VatAmount or SubTotal. A null Contact throws NullReferenceException
        /// when nameValue is built.
        /// </summary>
        public object ToJSON()
        {
            // Contact must be loaded. Same shape as Invoice.ToJSON.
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
    }
}
