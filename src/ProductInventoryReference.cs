using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data
{
    /// <summary>
    /// Link between two stock movements; the pair of ids is the key.
    /// </summary>
    public class ProductInventoryReference
    {
        [Key]
        [Column(Order = 0)]
        public long InReference { get; set; }

        [Key]
        [Column(Order = 1)]
        public long OutReference { get; set; }

        public virtual ProductInventory ProductInventoryIn { get; set; }

        public virtual ProductInventory ProductInventoryOut { get; set; }
    }
}
