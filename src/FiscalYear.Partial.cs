/*
 * Fiscal year entity in the gl schema: each row is one period for a company, bounded by
 * BeginPeriod and EndPeriod, with a status and an optional closing time and user.
 */
using Dallanix.Data;
using Dallanix.Data.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data
{
    [Table("FiscalYear", Schema = "gl")]
    public class FiscalYear
    {
        [Key]
        [Column(Order = 0)]
        public long Id { get; set; }
        public long CompanyId { get; set; }
        public DateTime BeginPeriod { get; set; }
        public DateTime EndPeriod { get; set; }
        public FiscalYearStatus Status { get; set; }
        /// <summary>
        /// Both are nullable, so a row can exist before any closing is recorded.
        /// </summary>
        public DateTime? ClosedOn { get; set; }
        public long? ClosedBy { get; set; }
        public DateTime CreatedOn { get; set; }

        [ForeignKey("CompanyId")]
        public virtual Company Company { get; set; }
    }
}
