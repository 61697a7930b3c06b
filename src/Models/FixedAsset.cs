/*
 * Stores one fixed asset of a company: its classification, expense-account links with cached codes
 * and localized names, and its purchase and sale figures. It also holds depreciation settings,
 * running totals, and details such as serial number, location and user. Two optional Gallery
 * links, GalleryId and AssetImageGalleryId, attach separate galleries to the same asset. The
 * members in the Not Mapped region mirror those on Depreciation, which implements the same
 * IDocument and IGLDocument pair, and are held only in memory. DepreciationDetail rows copy most
 * of these fields and point back to the asset only by FixedAssetId.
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
    public class FixedAsset : IDocument, IGLDocument
    {
        [Key, Column(Order = 0)]
        public long Id { get; set; }
        public long CompanyId { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }
        public long CreatedBy { get; set; }
        public long ModifiedBy { get; set; }
        public bool IsDelete { get; set; }
        public FixedAssetType Type { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string DocumentReference { get; set; }
        public ChartOfAccountId? ExpenseSystemCode { get; set; }
        public long? ExpenseCategoryId { get; set; }
        public string ExpenseCategoryNameLocal { get; set; } // For report locale
        public string ExpenseCategoryNameForeign { get; set; } // For report locale
        /// <summary>
        /// Each expense account is held as an id plus its code and its local and foreign names, so
        /// the account's code and names are available on the asset row itself without a join.
        /// </summary>
        public long? ExpenseDebitId { get; set; }
        public string ExpenseDebitCode { get; set; }
        public string ExpenseDebitNameLocal { get; set; }
        public string ExpenseDebitNameForeign { get; set; }
        public ChartOfAccountCategory? ExpenseDebitCategory { get; set; } // For cashFlow
        public long? ExpenseCreditId { get; set; }
        public string ExpenseCreditCode { get; set; }
        public string ExpenseCreditNameLocal { get; set; }
        public string ExpenseCreditNameForeign { get; set; }
        public ChartOfAccountCategory? ExpenseCreditCategory { get; set; } // For cashFlow
        public decimal Quantity { get; set; }
        public string UnitName { get; set; }
        public FixedAssetStatus Status { get; set; }
        public DateTime PurchaseDate { get; set; }
        /// <summary>
        /// SellDate and SellPrice are nullable and independent of each other; nothing in the model
        /// requires them to be set together or ties them to Status.
        /// </summary>
        public DateTime? SellDate { get; set; }
        public decimal? SellPrice { get; set; }
        public DateTime StartDate { get; set; }
        public decimal AssetPurchasePrice { get; set; }
        public bool DepreciableAsset { get; set; }
        /// <summary>
        /// ResidualValue, DepreciableAmount, TaxLife and AnnualDepreciationPercent are plain stored
        /// decimals; no relation between them is enforced here.
        /// </summary>
        public decimal ResidualValue { get; set; }
        public decimal DepreciableAmount { get; set; }
        public decimal TaxLife { get; set; }
        public decimal AnnualDepreciationPercent { get; set; }
        public bool DepreciationBroughtForward { get; set; }
        public decimal AccumulatedDepreciationBroughtForward { get; set; }
        public decimal AnnualDepreciationAmount { get; set; }
        public DateTime? DepreciationCalculationStartDate { get; set; }
        public decimal AccumulatedDepreciationAmount { get; set; }
        public decimal TotalDepreciationAmount { get; set; }
        public decimal TaxAmount { get; set; }
        public string ContactName { get; set; } // Vendor's Name
        public string SerialNumber { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public string LocationName { get; set; }
        public string UserName { get; set; }
        public string Note { get; set; }
        /// <summary>
        /// IsVatInclusive and the three purchase-price columns (AssetPurchasePrice and the two
        /// below) are all stored as they are set; the model computes none of the prices from
        /// another.
        /// </summary>
        public bool IsVatInclusive { get; set; }
        public decimal AssetPurchasePriceWithVat { get; set; }
        public decimal AssetPurchasePriceWithoutVat { get; set; }
        public string ExpenseItemUUID { get; set; }
        public long? ExpenseId { get; set; } // ExpenseId is AccountId
        public string ExpenseDocumentId { get; set; }
        public long? GalleryId { get; set; }
        /// <summary>
        /// ForeignKey pairs this navigation with GalleryId, and the one below pairs
        /// AssetImageGallery with AssetImageGalleryId, giving two separate optional relationships
        /// to Gallery.
        /// </summary>
        [ForeignKey("GalleryId")]
        public virtual Gallery Gallery { get; set; }
        public long? AssetImageGalleryId { get; set; }
        [ForeignKey("AssetImageGalleryId")]
        public virtual Gallery AssetImageGallery { get; set; }

        #region : Not Mapped :


        /// <summary>
        /// Every member in this region except RuleCompileStatus is NotMapped, so none of them is
        /// stored, and each is empty or default after the asset is loaded from the database.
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
        public string InternalNotes { get; set; }
        [NotMapped]
        public decimal RoundingAdjustment { get; set; }
        /// <summary>
        /// Contact and ContactId are in-memory only, while the stored contact is just the
        /// ContactName text.
        /// </summary>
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

        [NotMapped]
        public long? ResetTransactionId { get; set; }

        /// <summary>
        /// RuleCompileStatus sits in the region but is a real column; DefaultValue(1) does not
        /// assign it, so a new object starts at the enum's zero value.
        /// </summary>
        [DefaultValue(1)]
        public RuleCompileStatus RuleCompileStatus { get; set; }
        #endregion
    }
}
