/*
 * Join entity that links a company to a product category; the two ids form a composite key, with
 * CompanyId first by Column Order.
 */
namespace Dallanix.Data.Models
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public class CompanyProductCategory
    {
        [Key]
        [Column(Order = 0)]
        public long CompanyId { get; set; }
        [Key]
        [Column(Order = 1)]
        public long ProductCategoryId { get; set; }
        public Company Company { get; set; }
        public ProductCategory ProductCategory { get; set; }
    }
}
