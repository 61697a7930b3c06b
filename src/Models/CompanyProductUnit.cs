/*
 * Join entity, mapped to the CompanyProductUnit table, that links a company to a product unit
 * through a composite key ordered CompanyId then ProductUnitId.
 */
namespace Dallanix.Data.Models
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("CompanyProductUnit")]
    public class CompanyProductUnit {

        [Key]
        [Column(Order = 0)]
        public long CompanyId { get; set; }
        [Key]
        [Column(Order = 1)]
        public long ProductUnitId { get; set; }
        public Company Company { get; set; }
        public ProductUnit ProductUnit { get; set; }
    }
}
