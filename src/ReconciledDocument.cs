using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data
{
    /// <summary>
    /// A document marked as reconciled for one company.
    /// </summary>
    public class ReconciledDocument
    {
        [Key]
        [Column(Order = 0)]
        public long Id { get; set; }

        public long CompanyId { get; set; }

        [ForeignKey("CompanyId")]
        public virtual Company Company { get; set; }
    }
}
