/*
 * Stores one depreciation run for a company over a fiscal year and a date range, with its annual
 * depreciation and tax totals. It owns the per-asset DepreciationDetail rows, which point back to
 * it through DepreciationId. Only the key, audit, total, period, delete and RuleCompileStatus
 * members are table columns. Every member marked NotMapped lives only on the object in memory and
 * is lost when the run is saved and loaded again. These in-memory members mirror the ones on
 * FixedAsset, which implements the same IDocument and IGLDocument pair.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Dallanix.Data.Interfaces.Document;
using Dallanix.Data.Mongo;

namespace Dallanix.Data.Models
{
    public class Depreciation : IDocument, IGLDocument
    {
        [Key, Column(Order = 0)]
        public long Id { get; set; }
        public long CompanyId { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }
        public decimal AnnualDepreciationAmount { get; set; }
        public decimal TotalTaxAmount { get; set; }
        public DateTime BeginDate { get; set; }
        public DateTime EndDate { get; set; }
        public int FiscalYear { get; set; }
        public long CreatedBy { get; set; }
        public long ModifiedBy { get; set; }
        public bool IsDelete { get; set; }

        /// <summary>
        /// From here down to RuleCompileStatus each member is NotMapped, so values set on them,
        /// such as Name or DueDate, are never written to or read from the table.
        /// </summary>
        [NotMapped]
        public string DocumentSerial { get; set; }
        [NotMapped]
        public string DocumentId { get; set; }
        [NotMapped]
        public string Remarks { get; set; }
        [NotMapped]
        public bool Approved { get; set; }
        [NotMapped]
        public DateTime PublishedOn { get; set; }
        [NotMapped]
        public DateTime DocumentDate { get; set; }
        [NotMapped]
        public int VatRate { get; set; }
        [NotMapped]
        public DateTime? DueDate { get; set; }
        [NotMapped]
        public decimal Value { get; set; }
        [NotMapped]
        public string Name { get; set; }
        [NotMapped]
        public string InternalNotes { get; set; }
        [NotMapped]
        public decimal RoundingAdjustment { get; set; }
        [NotMapped]
        public Gallery Gallery { get; set; }
        [NotMapped]
        public long? GalleryId { get; set; }
        [NotMapped]
        public Contact Contact { get; set; }
        [NotMapped]
        public long ContactId { get; set; }
        [NotMapped]
        public List<DocumentReference> DocumentReferences { get; set; }
        [NotMapped]
        public List<DocumentReference> ReferencedToMe { get; set; }
        [NotMapped]
        public List<DocumentReference> ReferencedByMe { get; set; }
        [NotMapped]
        public List<Tuple<IDocument, IMongoDocument>> RefDocuments { get; set; }
        [NotMapped]
        public int StatusInt { get; set; }

        [NotMapped]
        public bool IsInlineDiscount { get; set; }
        [NotMapped]
        public bool IsInlineVat { get; set; }
        [NotMapped]
        public decimal? VATValue { get; set; }

        [NotMapped]
        public long? DocumentSerialNoPrefix { get; set; }

        [NotMapped]
        public decimal? Tax { get; set; }
        [NotMapped]
        public decimal InlineVatValue { get; set; }
        [NotMapped]
        public decimal InlineDiscountValue { get; set; }
        [NotMapped]
        public bool Published { get; set; }
        [NotMapped]
        public bool IsVatInclusive { get; set; }

        [NotMapped]
        public int RunningNumberType { get; set; }
        [NotMapped]
        public DateTime? RunningModifiedOn { get; set; }

        [NotMapped]
        public decimal ExemptAmount { get; set; }
        [NotMapped]
        public decimal VatableAmount { get; set; }

        [NotMapped]
        public decimal TotalAfterDiscount { get; set; }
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
        /// ResetTransactionId is in-memory here, while DepreciationDetail keeps its own
        /// ResetTransactionId as a stored column.
        /// </summary>
        [NotMapped]
        public long? ResetTransactionId { get; set; }

        /// <summary>
        /// DefaultValue(1) is metadata only and does not assign the property, so a new object
        /// starts at the enum's zero value until code sets it.
        /// </summary>
        [DefaultValue(1)]
        public RuleCompileStatus RuleCompileStatus { get; set; }


        /// <summary>
        /// ForeignKey on the collection names DepreciationDetail.DepreciationId as the foreign key;
        /// since that id is a non-nullable long, each detail row belongs to exactly one run. The
        /// collection is virtual and can lazy-load.
        /// </summary>
        [ForeignKey("DepreciationId")]
        public virtual ICollection<DepreciationDetail> DepreciationDetails { get; set; }
    }

}
