/*
 * Maps rows of the gl.SystemChartOfAccount table, tying a company's integer SystemCode to a
 * ChartOfAccount, with an optional ChartOfAccountIdCredit.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace Dallanix.Data
{
    [Table("SystemChartOfAccount", Schema ="gl")]
    public class SystemChartOfAccount
    {
        public long ChartOfAccountId { get; set; }
        [Required]
        public long CompanyId { get; set; }
        [Required]
        public int SystemCode { get; set; }

        public virtual ChartOfAccount ChartOfAccount { get; set; }
        public long? ChartOfAccountIdCredit { get; set; }
    }
}
