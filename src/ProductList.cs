/*
 * Defines the product record that Entity Framework 6 maps through data annotations, plus a static
 * factory for a blank stock product. Scalar ids such as CategoryId, GalleryId, MainUnitId and
 * SubUnitId sit beside virtual navigation properties, which EF can lazy-load through proxies. The
 * inventory, stock, company and gallery links are hidden from Newtonsoft JSON, so a serialized
 * product carries its own fields, its units and its category, but not those related rows.
 */
using Dallanix.Data.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.Entity.Spatial;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data
{
    public class ProductList
    {
        [Key]
        [Column(Order = 0)]
        public long Id { get; set; }

        /// <summary>
        /// StringLength sets both the nvarchar(255) column size and the validation limit; members
        /// without it, such as Description and Remarks, become unbounded columns.
        /// </summary>
        [StringLength(255)]
        public string BarCode { get; set; }

        /// <summary>
        /// Required rejects null and, by default, an empty string when EF validates before saving.
        /// </summary>
        [Required]
        [StringLength(255)]
        public string Name { get; set; }

        [StringLength(50)]
        public string UnitMeasurement { get; set; }

        public decimal? UnitPrice { get; set; }

        public decimal? UnitPriceWithVat { get; set; }

        public decimal? UnitWeight { get; set; }

        public long? CategoryId { get; set; }

        public string Description { get; set; }

        public string Remarks { get; set; }

        public long? GalleryId { get; set; }

        public bool IsVat { get; set; }

        public long? MainUnitId { get; set; }

        public long? SubUnitId { get; set; }

        /// <summary>
        /// These are plain ints, so an unset amount is stored as 0 rather than null, unlike the
        /// nullable unit ids.
        /// </summary>
        public int MainUnitAmount { get; set; }

        public int SubUnitAmount { get; set; }

        public bool HasStock { get; set; }

        [StringLength(255)]
        public string ProductCode { get; set; }

        /// <summary>
        /// The ForeignKey names ProductId, a property of ProductInventory rather than of this
        /// class, as the link from inventory rows back to this product.
        /// </summary>
        [ForeignKey("ProductId")]
        [JsonIgnore]
        public virtual IList<ProductInventory> ProductInventory { get; set; }

        /// <summary>
        /// Nothing in this class ties ProductMainUnit and ProductSubUnit to MainUnitId and
        /// SubUnitId; ProductUnit holds a matching pair of back-collections, ProductListMainUnit
        /// and ProductListSubUnit.
        /// </summary>
        public virtual ProductUnit ProductMainUnit { get; set; }

        public virtual ProductUnit ProductSubUnit { get; set; }

        public ProductTypes Type { get; set; }

        public decimal? BuyPrice { get; set; }

        public decimal? BuyPriceWithVat { get; set; }

        public bool IsBuyVat { get; set; }

        public bool AllowOverSold { get; set; }

        [ForeignKey("CategoryId")]
        public virtual ProductCategory ProductCategory { get; set; }

        [ForeignKey("GalleryId")]
        [JsonIgnore]
        public virtual Gallery Gallery { get; set; }

        [JsonIgnore]
        public virtual IList<CompanyProductStockOnHand> CompanyProductStockOnHand { get; set; }

        [JsonIgnore]
        public virtual IList<CompanyProduct> CompanyProduct { get; set; }

        public string Image { get; set; }

        public bool IsDelete { get; set; }

        public bool IsMigrate { get; set; }

        public int VatRate { get; set; }

        public int BuyVatRate { get; set; }

        public long? ResetTransactionId { get; set; }

        /// <summary>
        /// These are non-nullable, so they stay DateTime.MinValue unless the caller sets them.
        /// </summary>
        public DateTime CreatedOn { get; set; }

        public DateTime ModifiedOn { get; set; }

        public DateTime? BroughtForwardOn { get; set; }

        public string BuyDescription { get; set; }

        public long? BuyChartOfAccountId { get; set; }

        public long? SellChartOfAccountId { get; set; }

        public ProductNonInventoryType? ProductNonInventoryType { get; set; }

        [StringLength(50)]
        public string TransactionId { get; set; }

        /// <summary>
        /// Sets Type to Stock and both unit ids to null; every other member keeps its CLR default,
        /// so Name is null and fails Required until it is set.
        /// </summary>
        public static ProductList GetDefault()
        {
            return new ProductList
            {
                Type = ProductTypes.Stock,
                MainUnitId = null,
                SubUnitId = null
            };
        }
    }
}
