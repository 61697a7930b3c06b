/*
 * Entity for a cheque banking channel belonging to one company and one bank account, with an
 * optional chart-of-account link, a status and a soft-delete flag; it holds no cheque numbers or
 * amounts of its own.
 */
using System;
using System.ComponentModel;
using Dallanix.Data.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Dallanix.Data.Models
{
    /// <summary>
    /// เช็ค
    /// </summary>
    public class Cheque : IBankingChannel
    {
        [Key]
        public long Id { get; set; }
        [Required]
        public long CompanyId { get; set; }

        /// <summary>
        /// บัญชีธนาคาร
        /// </summary>
        public long BankAccountId { get; set; }
        public virtual BankAccount BankAccount { get; set; }
        public long? ChartOfAccountId { get; set; }
        /// <summary>
        /// BankAccount is virtual and can lazy-load when proxies are on; ChartOfAccount is not
        /// virtual, so it stays null unless the query includes it.
        /// </summary>
        public ChartOfAccount ChartOfAccount { get; set; }

        public virtual BankingChannelsStatus Status { get; set; }
        [DefaultValue(false)]
        public bool IsDelete { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }
    }
}
