/*
 * Entity for the gl.PeriodSetting table, holding for each company the day, month and year on which
 * its fiscal year ends, plus the company's opening date and audit fields.
 */
using System;


using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace Dallanix.Data
{
    [Table("PeriodSetting", Schema = "gl")]
    public class PeriodSetting
    {
        /// <summary>
        /// Id is the only key property, so its Column Order of 0 has no effect on the key.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        public Int32 Id { get; set; }

        [Required]
        public long CompanyId { get; set; }

        public int FisaclYearDayEnd { get; set; }

        public int FisaclYearMonthEnd { get; set; }

        public int FisaclYearEnd { get; set; }

        public DateTime OpeningCompanyDate { get; set; }

        [Required]
        [DefaultValue("CURRENT_TIMESTAMP")]
        public DateTime Createdon { get; set; }

        [Required]
        [DefaultValue("CURRENT_TIMESTAMP")]
        public DateTime Modifiedon { get; set; }
        public long Modifiedby { get; set; }

        [ForeignKey("CompanyId")]
        public virtual Company Company { get; set; }
    }
}
