/*
 * Entity Framework entity for a receivable invoice a company issues to a contact: document dates,
 * approval, serial, VAT and discount settings, totals, and links to Contact, Company, Gallery and
 * several User roles. Unlike BatchTaxFiling, it backs its document members with ordinary
 * properties rather than throwing ones. Two values, DocumentSerialNoPrefix and VATValue, are
 * filled by the database, and StatusInt is derived from Status.
 */
using Dallanix.Data.Interfaces.Document;
using Dallanix.Data.Mongo;
using Dallanix.Data.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace Dallanix.Data
{
    public class ReceivableInvoice : Document, IDocument, IGLDocument
    {
        [Key]
        public long Id { get; set; }

        /// <summary>
        /// Non-nullable, so EF treats the Contact relationship as required and every invoice must
        /// name a contact.
        /// </summary>
        public long ContactId { get; set; }
        [Required]
        public long CompanyId { get; set; }
        public ReceivableInvoiceStatus Status { get; set; }
        [Required]
        [DefaultValue("CURRENT_TIMESTAMP")]
        public DateTime CreatedOn { get; set; }
        [Required]
        [DefaultValue("CURRENT_TIMESTAMP")]
        public DateTime ModifiedOn { get; set; }
        /// <summary>
        /// DefaultValue does not assign the property; PublishedOn and DocumentDate hold
        /// DateTime.MinValue until code sets them.
        /// </summary>
        [Required]
        [DefaultValue("CURRENT_TIMESTAMP")]
        
        public DateTime PublishedOn { get; set; }
        [Required]
        [DefaultValue("CURRENT_TIMESTAMP")]
        
        public DateTime DocumentDate { get; set; }

        public bool Published { get; set; }

        /// <summary>
        /// Approved, ApprovedBy, ApprovedByClientId and ApprovedImageUrl are independent columns;
        /// nothing here fills the others when Approved changes.
        /// </summary>
        public bool Approved { get; set; }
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

        public  bool IsVatInclusive { get; set; }
        /// <summary>
        /// SalesName is stored as text next to the optional SalesId; the class does not keep them
        /// in step.
        /// </summary>
        public long? SalesId { get; set; }
        public string SalesName { get; set; }
        public decimal RoundingAdjustment { get; set; }

        /// <summary>
        /// DefaultValue(false) only matches the bool default; a new instance is false either way.
        /// </summary>
        [DefaultValue(false)]
        public bool IsInlineDiscount { get; set; }
        [DefaultValue(false)]
        public bool IsInlineVat { get; set; }
        public decimal? Tax { get; set; }
        /// <summary>
        /// Computed: EF leaves this out of INSERT and UPDATE statements and reads the database
        /// value back after SaveChanges, so a value set in code is never saved.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public long? DocumentSerialNoPrefix { get; set; }
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public decimal? VATValue { get; set; }
        public long? ResetTransactionId { get; set; }

        [ForeignKey("ContactId")]
        public virtual Contact Contact { get; set; }
        /// <summary>
        /// ApprovedByClientId and ApprovedBy are nullable, so these approval links are optional,
        /// unlike the required CreatedBy link.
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

        public decimal InlineVatValue { get; set; }
        public decimal InlineDiscountValue { get; set; }
        public RuleCompileStatus RuleCompileStatus { get; set; }
        public int RunningNumberType { get; set; }
        public DateTime? RunningModifiedOn { get; set; }
        public decimal ExemptAmount { get; set; }
        public decimal VatableAmount { get; set; }
        public decimal TotalAfterDiscount { get; set; }
        public decimal SubTotal { get; set; }

        public List<DocumentReference> DocumentReferences { get; set; }

        public List<DocumentReference> ReferencedToMe { get; set; }
        public List<DocumentReference> ReferencedByMe { get; set; }
        public List<Tuple<IDocument, IMongoDocument>> RefDocuments { get; set; }

        /// <summary>
        /// Read-only cast of Status to its underlying integer: an enum member whose value is 2
        /// gives 2. With no setter, EF6 does not map it to a column.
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

        public decimal? VatAmount { get; set; }

        public bool IsMigrate { get; set; }
    }
}
