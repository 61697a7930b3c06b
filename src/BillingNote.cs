/*
 * Defines the stored shape of a billing note as a relational entity keyed by Id. It is tied to a
 * required company and, through foreign-key navigation properties, to a contact, creator,
 * approvers, a sales user and a gallery. It carries money totals, VAT and discount figures,
 * foreign-currency fields and nullable snapshots of partial-document amounts. By inheriting
 * Document and implementing several document interfaces, it can be handled by code written against
 * those interfaces alongside other document types. StatusInt mirrors Status as an integer, and the
 * two computed properties are filled by the database.
 */
using Dallanix.Data.Interfaces.Document;
using Dallanix.Data.Mongo;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace Dallanix.Data
{
    public class BillingNote: Document
        , IGLDocument
	    , IForeignCurrencyDocument
        , ICumulativeDocument
        , IPartialWithUpdateInventory
        , IPartialByQuantity
    {
        [Key]
		public long Id { get; set; }
        
        public long ContactId { get; set; }
        /// <summary>
        /// RequiredAttribute only rejects null, so this non-nullable long always passes validation,
        /// and an unset value reaches the store as 0.
        /// </summary>
        [Required]
        public long CompanyId { get; set; }        
        public BillingNoteStatus Status { get; set; }

        /// <summary>
        /// DefaultValueAttribute is metadata only and does not assign the property, so a new
        /// instance holds DateTime.MinValue here until code or the store sets it.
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
        
        public bool Published { get; set; }
        public bool Approved { get; set; }
        /// <summary>
        /// ApprovedBy and ApprovedByClientId are nullable, so a note can exist with no approving
        /// user or client linked; null leaves the matching navigation empty.
        /// </summary>
        public long? ApprovedBy { get; set; }
        public long? ApprovedByClientId { get; set; }
        public string ApprovedImageUrl { get; set; }
        public string DocumentSerial { get; set; }
        public string Remarks { get; set; }
        public string Name { get; set; }
        public decimal Value { get; set; }
        public DateTime? DueDate { get; set; }
        public DateTime? ExpectedDate { get; set; }
        public long CreatedBy { get; set; }        
        public string DocumentId { get; set; }
        public bool IsDelete { get; set; }
        public int VatRate { get; set; }
        public string InternalNotes { get; set; }
        public long? GalleryId { get; set; }        
        public bool IsVatInclusive { get; set; }
        public long? SalesId { get; set; }
        public string SalesName { get; set; }
        public decimal RoundingAdjustment { get; set; }

        /// <summary>
        /// A bool already defaults to false in C#, so this attribute changes nothing on a new
        /// instance and serves only as metadata for tooling or schema generation.
        /// </summary>
        [DefaultValue(false)]
        public bool IsInlineDiscount { get; set; }

        [DefaultValue(false)]
        public bool IsInlineVat { get; set; }

        public decimal? Tax { get; set; }

        /// <summary>
        /// This property only for getting value from DB function. You should not set value to this property.
        /// </summary>        
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public long? DocumentSerialNoPrefix { get; set; }
        /// <summary>
        /// This property only for getting value from DB function. You should not set value to this property.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public decimal? VATValue { get; set; }

        public long? ResetTransactionId { get; set; }
        #region Foreign Keys
        /// <summary>
        /// Because ContactId is a non-nullable long, EF treats this relationship as required by
        /// convention, unlike the nullable keys below.
        /// </summary>
        [ForeignKey("ContactId")]
        public virtual Contact Contact { get; set; }

        /// <summary>
        /// The pairings cross names: ApprovedByClientId feeds ApprovedByClient, while ApprovedBy
        /// feeds ApprovedByUser.
        /// </summary>
        [ForeignKey("ApprovedByClientId")]
        public virtual User ApprovedByClient { get; set; }

        [ForeignKey("CompanyId")]
        public virtual Company Company { get; set; }

        [ForeignKey("CreatedBy")]
        public virtual User CreatedByUser { get; set; }
        
        [ForeignKey("ApprovedBy")]
        public virtual User ApprovedByUser { get; set; }

        [ForeignKey("SalesId")]
        public virtual User Sales { get; set; }

        [ForeignKey("GalleryId")]
        public virtual Gallery Gallery { get; set; }
        #endregion

        public decimal InlineVatValue { get; set; }
        public decimal InlineDiscountValue { get; set; }
        public int RunningNumberType { get; set; }
        public RuleCompileStatus RuleCompileStatus { get; set; }
        public decimal ExemptAmount { get; set; }
        public decimal VatableAmount { get; set; }
        public decimal TotalAfterDiscount { get; set; }
        public bool IsBatchDocument { get; set; }
        public DateTime? RunningModifiedOn { get; set; }
        public bool IsForeignCurrency { get; set; }
        /// <summary>
        /// ForeignCurrency, ExchangeRate and ForeignValue are nullable, so a note in local currency
        /// can leave all three unset beside IsForeignCurrency.
        /// </summary>
        public Currency? ForeignCurrency { get; set; }
        public decimal? ExchangeRate { get; set; }
        public decimal? ForeignValue { get; set; }
        public decimal SubTotal { get; set; }
        public bool IsComplieAccountingRule { get; set; }

        #region For Partial Properties
        /// <summary>
        /// These nullable fields stay null until something records them, so readers must handle a
        /// missing snapshot rather than assume zero.
        /// </summary>
        public bool? IsPartialWithUpdateInventory { get; set; }
        /// <summary>
        /// Partial Properties
        /// </summary>
        public decimal? PartialOriginalSubTotal { get; set; }
        public decimal? PartialOriginalDiscountAmount { get; set; }
        public decimal? PartialOriginalDiscount { get; set; }
        public decimal? PartialOriginalDiscountPercentage { get; set; }
        public decimal? PartialOriginalTotalAfterDiscount { get; set; }
        public decimal? PartialOriginalGrandTotal { get; set; }
        #endregion

        public string SaleAndPurchaseChannel { get; set; }

		#region DocumentReferences and Reference Document
		public List<DocumentReference> DocumentReferences { get; set; }
        public List<DocumentReference> ReferencedToMe { get; set; }
        public List<DocumentReference> ReferencedByMe { get; set; }
        /// <summary>
        /// Each entry pairs a relational IDocument with an IMongoDocument, letting one reference
        /// carry both representations.
        /// </summary>
        public List<Tuple<IDocument, IMongoDocument>> RefDocuments { get; set; }
		#endregion
		/// <summary>
		/// Has no setter and is recomputed from Status on every read, so it can never drift from
		/// Status; an enum member with underlying value 2 yields 2.
		/// </summary>
		public int StatusInt
        {
            get
            {
                // *Important for server-side search
                return (int)Status;
            }
        }
        public int RefDocumentStatus { get; set; }

        // *Important for make string
        public string RefDocumentStatusString { get; set; }
        public bool IsReCalculate { get; set; }
        public PartialPaymentMethod? PartialPaymentMethod { get; set; }
        public decimal? VatAmount { get; set; }
        public bool IsMigrate { get; set; }
    }       
}
