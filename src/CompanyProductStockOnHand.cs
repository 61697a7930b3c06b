/*
 * Holds the stock quantity that one company has of one product, stored in StockOnHand with one row
 * for each company and product pair.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data
{
    [Table("StockOnHand")]
    public class CompanyProductStockOnHand
    {
        /// <summary>
        /// Column Order makes CompanyId the first part of the composite key.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        public long CompanyId { get; set; }
        [Key]
        [Column(Order = 1)]
        public long ProductId { get; set; }
        public decimal Quantity { get; set; }

        [ForeignKey("CompanyId")]
        public virtual Company Company { get; set; }

        [ForeignKey("ProductId")]
        public virtual ProductList ProductList { get; set; }
    }
}
