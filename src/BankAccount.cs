/*
 * Entity mapping of one company's bank account. CompanyId and BankId are the foreign keys behind
 * the Company and Bank navigations. The nullable ChartOfAccountId optionally ties the account to a
 * ledger account.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Dallanix.Data.Interfaces;

namespace Dallanix.Data
{
    /// <summary>
    /// A bank account of one company, identified within it by BankId and AccountNumber, and
    /// optionally linked to a ledger account.
    /// </summary>
    public class BankAccount : IBankAccount, IBankingChannel
    {
        [Key]
        [Column(Order = 0)]
        public long Id { get; set; }

        public long CompanyId { get; set; }

        public int BankId { get; set; }

        public string AccountNumber { get; set; }

        public string AccountName { get; set; }

        public BankAccountType AccountType { get; set; }

        public string Branch { get; set; }

        public decimal OutstandingBalance { get; set; }

        /// <summary>
        /// Unlike OutstandingBalance, the last balance and its date are nullable, so they can be
        /// left unset.
        /// </summary>
        public decimal? LastOutstandingBalance { get; set; }

        public DateTime? LastOutstandingBalanceDate { get; set; }

        public DateTime CreatedOn { get; set; }

        public DateTime ModifiedOn { get; set; }

        public long? ChartOfAccountId { get; set; }

        public virtual ChartOfAccount ChartOfAccount { get; set; }

        [ForeignKey("BankId")]
        public virtual Bank Bank { get; set; }

        /// <summary>
        /// The inverse end is Company.BankAccount; Program loads that collection with Include.
        /// </summary>
        [ForeignKey("CompanyId")]
        public virtual Company Company { get; set; }
    }
}
