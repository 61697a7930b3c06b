/*
 * Join entity mapped to table CompanyProducts that links companies to products under the composite
 * key (CompanyId, ProductId), so each pair is stored once.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data
{
    [Table("CompanyProducts")]
    public class CompanyProduct
    {
        [Key]
        [Column(Order = 0)]
        public long CompanyId { get; set; }
        [Key]
        [Column(Order = 1)]
        public long ProductId { get; set; }

        public Company Company { get; set; }
        public ProductList ProductList { get; set; }
    }
}
