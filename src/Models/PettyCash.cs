/*
 * Entity for a company's petty cash fund as a banking channel, with a name, description, cash
 * limit, remaining balance, an optional chart-of-account link and a user who holds the cash.
 */
using System;
using Dallanix.Data.Interfaces;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Dallanix.Data.Models
{
    /// <summary>
    /// เงินสดย่อย หรือ ไม่โอน
    /// </summary>
    public class PettyCash : IBankingChannel
    {
        [Key]
        public long Id { get; set; }
        [Required]
        public long CompanyId { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }
        [DefaultValue(false)]
        public bool IsDelete { get; set; }

        public string Description { get; set; }
        public string Name { get; set; }
        public decimal CashLimit { get; set; }

        public long? ChartOfAccountId { get; set; }
        public virtual ChartOfAccount ChartOfAccount { get; set; }
        /// <summary>
        /// CashHolderId is non-nullable, so every row must point at a User; EF pairs it with
        /// CashHolder by the navigation-name-plus-Id convention.
        /// </summary>
        public long CashHolderId { get; set; }
        public virtual User CashHolder { get; set; }
        public virtual BankingChannelsStatus Status { get; set; }

        /// <summary>
        /// Denormalize CashHolderName for simplicity (Accountant use Model)
        /// ทางผู้รับผิดชอบ (ใน พรบ C.บัญชี.8)
        /// </summary>
        public string CashHolderName { get; set; }
        /// <summary>
        /// RemainingBalance and CashLimit are stored independently; nothing here keeps the balance
        /// within the limit.
        /// </summary>
        public decimal RemainingBalance { get; set; } // วงเงินคงเหลือ
    }
}
