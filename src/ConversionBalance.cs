/*
 * Entity for the gl.ConversionBalance table, holding a company's conversion date and status with
 * audit fields, plus two lists of account data that Entity Framework does not map.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel.DataAnnotations;


using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel;

namespace Dallanix.Data
{
    [Serializable]
    [Table("ConversionBalance", Schema = "gl")]
    public class ConversionBalance
    {
        [Key]
        public long Id { get; set; }

        [Required]
        public long CompanyId { get; set; }

        [Required]
        public ConversionBalanceStatus Status { get; set; }

        [Required]
        public DateTime ConversionDate { get; set; }

        #region Entries

        /// <summary>
        /// DefaultValue is component-model metadata only and does not assign the property, so a new
        /// instance holds DateTime.MinValue until code or the database sets it.
        /// </summary>
        [Required]
        [DefaultValue("CURRENT_TIMESTAMP")]
        public DateTime Createdon { get; set; }

        /// <summary>
        /// ผู้สรา้ง id
        /// </summary>
        public long CreatedBy { get; set; }



        [Required]
        [DefaultValue("CURRENT_TIMESTAMP")]
        public DateTime Modifiedon { get; set; }



        /// <summary>
        /// ผู้แก้ไข id
        /// </summary>
        public long Modifiedby { get; set; }
        #endregion
        [ForeignKey("CompanyId")]
        public virtual Company Company { get; set; }

        #region Entities
        /// <summary>
        /// NotMapped keeps both lists out of the table, so after a query they stay null unless
        /// other code fills them.
        /// </summary>
        [NotMapped]
        public virtual IList<BookOfAccount> BookOfAccounts { get; set; }

        [NotMapped]
        public virtual IList<ChartOfAccount> ChartOfAccounts { get; set; }



        #endregion
    }
}
