/*
 * Search-oriented read model of a product row, mapped to the ProductListView table by the
 * configuration class below. It also has helpers that classify the product's VAT treatment for
 * buying and selling. Both public helpers pass their own flag and rate into one private rule, so
 * both sides are classified the same way.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity.ModelConfiguration;

namespace Dallanix.Data.Models
{
    /// <summary>
    /// this view used for this search engine
    /// temporary solution
    /// </summary>
    public class ProductListView
    {
        /// <summary>
        /// The key is declared both here and in the configuration class; both name Id.
        /// </summary>
        [Key]
        public long Id { get; set; }
        public int Type { get; set; }
        public string BarCode { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        
        public decimal? BuyPrice { get; set; }
        public decimal? UnitPrice { get; set; }
        public long? CategoryId { get; set; }
        public bool HasStock { get; set; }
        public bool IsVat { get; set; }
        public int MainUnitAmount { get; set; }
        public int SubUnitAmount { get; set; }
        public long? MainUnitId { get; set; }
        public long? SubUnitId { get; set; }
        public string ProductCode { get; set; }
        public bool AllowOverSold { get; set; }
        public int VatRate { get; set; }
        public long CompanyId { get; set; }
        public string BuyDescription { get; set; }
        public decimal? UnitPriceWithVat { get; set; }
        public decimal? BuyPriceWithVat { get; set; }
        /// <summary>
        /// Nullable buy rate; GetBuyVatType reads null as 0.
        /// </summary>
        public int? BuyVatRate { get; set; }
        public bool IsBuyVat { get; set; }
        public long? SellChartOfAccountId { get; set; }
        public long? BuyChartOfAccountId { get; set; }
        public ProductNonInventoryType? ProductNonInventoryType { get; set; }
        public DateTime? BroughtForwardOn { get; set; }
        public string Image { get; set; }
        /// <summary>
        /// A null BuyVatRate counts as 0, so a product with IsBuyVat false and no buy rate
        /// classifies as NonVat.
        /// </summary>
        public VatTypes GetBuyVatType(Company currentCompany)
        {
            var vatRate = this.BuyVatRate.HasValue ? this.BuyVatRate.Value : 0;
            return this._getVatType(
                currentCompany,
                this.IsBuyVat,
                vatRate
            );
        }
        public VatTypes GetSellVatType(Company currentCompany)
        {
            return this._getVatType(currentCompany, this.IsVat, this.VatRate);
        }
        /// <summary>
        /// Four-way rule on flag and rate: a rate above 0 gives VatInclusive with the flag set and
        /// NonVatInclusive without it; rate 0 without the flag gives NonVat; every other case gives
        /// ZeroVat. For example, flag true with rate 7 is VatInclusive, flag true with rate 0 is
        /// ZeroVat, and a negative rate without the flag also lands in ZeroVat.
        /// </summary>
        private VatTypes _getVatType(Company currentCompany, bool IsVat, int VatRate)
        {
            VatTypes vatType;
            if (!IsVat && VatRate > 0)
            {
                vatType = VatTypes.NonVatInclusive;
            }
            else if (IsVat && VatRate > 0)
            {
                vatType = VatTypes.VatInclusive;
            }
            else if (!IsVat && VatRate == 0)
            {
                vatType = VatTypes.NonVat;
            }
            else
            {
                vatType = VatTypes.ZeroVat;
            }
            return vatType;
        }

    }

    /// <summary>
    /// Entity Framework mapping that keys the entity on Id and reads it from the ProductListView
    /// table.
    /// </summary>
    public class ProductListViewConfiguration : EntityTypeConfiguration<ProductListView>
    {
        public ProductListViewConfiguration()
        {
            this.HasKey(t => t.Id);
            this.ToTable("ProductListView");
        }
    }
}
