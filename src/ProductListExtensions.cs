/*
 * Converts a product into a flat view record or a token-input JSON string, and computes an
 * inventory summary from the product's stock movements. The summary reads only the product's
 * ProductInventory collection: it filters, groups and sums those movements, and gives null when no
 * non-deleted movement belongs to the product. ProductInventorySummary carries the two computed
 * figures back to the caller.
 */
using Core;
using Core.Extensions;
using Dallanix.Data.Models;
using System;
using System.Linq;
using static Core.Extensions.StringExtensions;

namespace Dallanix.Data
{
    public static class ProductListExtensions
    {
        /// <summary>
        /// Copies the product fields one to one. The type enum is stored as its integer value, and
        /// the company id comes from the caller rather than from the product.
        /// </summary>
        public static ProductListView ToListView(this ProductList product, long companyId)
        {
            return new ProductListView
            {
                Id = product.Id,
                Type = (int)product.Type,
                BarCode = product.BarCode,
                Name = product.Name,
                Description = product.Description,
                BuyPrice = product.BuyPrice,
                UnitPrice = product.UnitPrice,
                CategoryId = product.CategoryId,
                HasStock = product.HasStock,
                IsVat = product.IsVat,
                MainUnitAmount = product.MainUnitAmount,
                SubUnitAmount = product.SubUnitAmount,
                MainUnitId = product.MainUnitId,
                SubUnitId = product.SubUnitId,
                ProductCode = product.ProductCode,
                AllowOverSold = product.AllowOverSold,
                VatRate = product.VatRate,
                CompanyId = companyId,
                BuyDescription = product.BuyDescription,
                UnitPriceWithVat = product.UnitPriceWithVat,
                BuyPriceWithVat = product.BuyPriceWithVat,
                BuyVatRate = product.BuyVatRate,
                IsBuyVat = product.IsBuyVat,
                SellChartOfAccountId = product.SellChartOfAccountId,
                BuyChartOfAccountId = product.BuyChartOfAccountId,
                Image = product.Image,
                BroughtForwardOn = product.BroughtForwardOn
            };
        }
        public static string ToTokenInputJsonString(this ProductList product)
        {
            // The value field holds the display text: the name shortened to 40, with " - " and the
            // barcode appended when the barcode is neither null nor empty.
            return CustomJavaScriptSerializer.Serialize(new
            {
                id = product.Id,
                name = product.Name,
                value = product.BarCode == String.Empty || product.BarCode == null ? product.Name.ShortenTo(40) : (product.Name.ShortenTo(40) + " - " + product.BarCode),
                description = product.Description,
                barcode = product.BarCode,
                price = product.UnitPrice,
                unit = product.UnitMeasurement,
                weight = product.UnitWeight,
                categoryId = product.CategoryId
            });
        }

        /// <summary>
        /// Remaining stock is the incoming amounts (purchase, opening stock, purchase receipt)
        /// minus the sales and delivery-order amounts, divided by the product's SubUnitAmount,
        /// which must be nonzero. Movement types other than these five count toward neither side.
        /// Example: 40 in and 16 out with SubUnitAmount 12 gives 24 / 12 = 2.
        /// </summary>
        public static ProductInventorySummary inventorySummary(this ProductList product, Company currentCompany)
        {
            // Movements are kept only when they belong to this product and are not deleted.
            // Grouping by ProductId then leaves at most one group, so the projection yields zero
            // or one summary. The average buy price is weighted over incoming movements with a
            // nonzero Amount: the sum of UnitPrice times Amount, divided by the sum of Amount, or
            // 0 when that sum is 0. Example: 10 at 5 and 30 at 7 give (50 + 210) / 40 = 6.5.
            var results = product.ProductInventory.Where(p => p.ProductId == product.Id && !p.IsDelete).GroupBy(g => g.ProductId)
                          .Select(s => new ProductInventorySummary
                          {
                              // Purchase only
                              averageBuyPrice = s.Where(c => (c.Type == InventoryType.PURCHASE
                                                                || c.Type == InventoryType.OPENING_STOCK
                                                                || c.Type == InventoryType.PURCHASE_RECEIPT)
                                                                && c.Amount != 0)
                                                        .Sum(o => o.Amount) != 0
                                                    ? s.Where(c => (c.Type == InventoryType.PURCHASE
                                                                || c.Type == InventoryType.OPENING_STOCK
                                                                || c.Type == InventoryType.PURCHASE_RECEIPT)
                                                                && c.Amount != 0)
                                                        .Sum(o => o.UnitPrice * o.Amount) / s.Where(c => (c.Type == InventoryType.PURCHASE
                                                                                                        || c.Type == InventoryType.OPENING_STOCK
                                                                                                        || c.Type == InventoryType.PURCHASE_RECEIPT)
                                                                                                        && c.Amount != 0)
                                                                                                    .Sum(o => o.Amount)
                                                    : 0,

                              remainingStock = (
                                                    // no of ins
                                                    s.Where(c => c.Type == InventoryType.PURCHASE || c.Type == InventoryType.OPENING_STOCK || c.Type == InventoryType.PURCHASE_RECEIPT)
                                                    .Sum(o => o.Amount) -
                                                    // no of outs
                                                    s.Where(c => c.Type == InventoryType.SALES || c.Type == InventoryType.DELIVERY_ORDER)
                                                    .Sum(o => o.Amount)
                                                ) / product.SubUnitAmount
                          });

            // Null when the product has no non-deleted movements.
            return results.FirstOrDefault();
        }
    }

    public class ProductInventorySummary
    {
        /// <summary>
        /// Weighted average purchase price, or 0 when the incoming amounts sum to zero.
        /// </summary>
        public decimal averageBuyPrice { get; set; }
        /// <summary>
        /// Net stock divided by SubUnitAmount, so it can be fractional, and negative when outs
        /// exceed ins.
        /// </summary>
        public decimal remainingStock { get; set; }
    }


}
