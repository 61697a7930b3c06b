/*
 * Records the quantity of one product held by one company. The ForeignKey attributes tie CompanyId
 * and ProductId to virtual navigation properties, so those properties can be lazy-loaded.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Dallanix.Data.Models;

namespace Dallanix.Data.Models
{
    public class StockOnHand
    {
        public long CompanyId { get; set; }
        public long ProductId { get; set; }
        public decimal Quantity { get; set; }

        [ForeignKey(nameof(CompanyId))]
        public virtual Company Company { get; set; }
        [ForeignKey(nameof(ProductId))]
        public virtual ProductList ProductList { get; set; }
    }
}
