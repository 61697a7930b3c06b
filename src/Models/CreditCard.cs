/*
 * Entity for a company's credit card as a banking channel, holding the issuing bank, card and
 * holder details, a cash limit and billing-cycle days, with a status and a soft-delete flag.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Dallanix.Data.Interfaces;

namespace Dallanix.Data.Models
{
    public class CreditCard : IBankingChannel
    {
        [Key]
        public long Id { get; set; }
        [Required]
        public long CompanyId { get; set; }
        public long? ChartOfAccountId { get; set; }
        public ChartOfAccount ChartOfAccount { get; set; }
        public int BankId { get; set; }
        public virtual Bank Bank { get; set; }
        /// <summary>
        /// BankName is stored beside BankId and Bank, so the text is kept on the row itself rather
        /// than read through the Bank link.
        /// </summary>
        public string BankName { get; set; }
        public CreditCardType Type { get; set; }
        public string CardNumber { get; set; }
        public string CardHolderName { get; set; }
        public string CardName { get; set; }
        public decimal CashLimit { get; set; }
        /// <summary>
        /// StatementDate and DueDate are plain ints, not dates, and the model sets no range on
        /// them, so any check on their values lives outside this class.
        /// </summary>
        public int StatementDate { get; set; }
        public int DueDate { get; set; }
        public BankingChannelsStatus Status { get; set; }
        [DefaultValue(false)]
        public bool IsDelete { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }
    }
}
