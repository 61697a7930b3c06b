/*
 * A product line prepared for printing. It carries stock and purchase data, optional links to a
 * source document, and the line's own values. It has no serialization attributes, so properties
 * map under their own names.
 */
using System;

namespace Dallanix.Data.Models.PrintModels
{
    public class PrintProductItem
    {
        public bool HasStock { get; set; }
        public bool OutOfScopeVat { get; set; }

        #region Purchase
        public decimal OriginalPrice { get; set; }
        public decimal OriginalPriceWithVat { get; set; }
        public ProductTypes OriginalType { get; set; }
        public long BuyChartOfAccountId { get; set; }
        public long SellChartOfAccountId { get; set; }
        public string ExpenseDescription { get; set; }
        public long? ExpenseCategoryId { get; set; }
        public string ExpenseCategoryName { get; set; }
        public decimal? TotalWithOutVat { get; set; }
        #endregion

        /// <summary>
        /// The document link fields are nullable, so a line not tied to a document leaves them
        /// null.
        /// </summary>
        public long? DocumentId { get; set; }
        public DocumentTypes? DocumentType { get; set; }
        public string DocumentSerial { get; set; }


        public DateTime? DocumentPublishedOn { get; set; }
        public DateTime? DocumentDuedate { get; set; }
        public string TotalString { get; set; }

        public decimal? DocumentTotalWithOutVat { get; set; }

        public decimal? DocumentGrandTotal { get; set; }

        public bool IsBroughtForward { get; set; }

        public bool AllowOverSold { get; set; }
        public bool returnStock { get; set; }
        /// <summary>
        /// Total, PricePerUnit, Quantity and DiscountPerItem are strings that hold text to print.
        /// Sums should use numeric fields such as DiscountPerItemValue, InlineVatValue and
        /// PartialAmount, because parsing the strings depends on how they were formatted.
        /// </summary>
        public string Total { get; set; }
        public long? Id { get; set; }
        public int No { get; set; }
        public string ProductCode { get; set; }
        public string BarCode { get; set; }
        public string Name { get; set; }

        public string Description { get; set; }

        public string PricePerUnit { get; set; }

        public string Quantity { get; set; }
        public string Remarks { get; set; }

        public string DiscountPerItem { get; set; }
        public decimal InlineVatValue { get; set; }
        public bool IsVat { get; set; }
        /// <summary>
        /// An int, so only whole-number rates fit. VatType below is kept as text rather than an
        /// enum.
        /// </summary>
        public int VatRate { get; set; }
        public ProductTypes Type { get; set; }
        public ProductDiscountTypes ProductDiscountTypes { get; set; }
        public int UnitId { get; set; }
        public string UnitName { get; set; }

        public int UnitAmount { get; set; }
        public decimal DiscountPerItemValue { get; set; }
        public decimal PartialAmount { get; set; }
        public string VatType { get; set; }

    }
}
