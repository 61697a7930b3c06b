using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data
{
    /// <summary>
    /// One stock movement of a product (purchase, sale, opening stock, adjustment...). ProductId is
    /// the foreign key of ProductList.ProductInventory. InReference and OutReference hold the links
    /// between movements (ProductInventoryReference).
    /// </summary>
    public class ProductInventory
    {
        [Key]
        [Column(Order = 0)]
        public long Id { get; set; }

        public long CompanyId { get; set; }

        public long ProductId { get; set; }

        public InventoryType Type { get; set; }

        public string DocumentSerial { get; set; }

        public DateTime PublishedOn { get; set; }

        public decimal UnitPrice { get; set; }

        public decimal Amount { get; set; }

        public decimal Quantity { get; set; }

        public decimal Count { get; set; }

        public string Remarks { get; set; }

        public AdjustInventoryReason? Reason { get; set; }

        public bool IsDelete { get; set; }

        [ForeignKey("CompanyId")]
        public virtual Company Company { get; set; }

        public virtual ICollection<ProductInventoryReference> InReference { get; set; }

        public virtual ICollection<ProductInventoryReference> OutReference { get; set; }
    }
}
