/*
 * Maps a company's other payment channel with status, channel and type enums and an optional
 * chart-of-account and bank link; it implements IBankingChannel, the type BankTransfer uses for
 * its two ends.
 */
using Dallanix.Data.Interfaces;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data.Models
{
    public class OtherChannels : IBankingChannel
    {
        [Key]
        public long Id { get; set; }

        [Required]
        public long CompanyId { get; set; }

        public long? ChartOfAccountId { get; set; }

        public ChartOfAccount ChartOfAccount { get; set; }

        public string Name { get; set; }

        public BankingChannelsStatus Status { get; set; }

        public PaymentChannelsType Channel { get; set; }

        public OtherChannelsType Type { get; set; }

        public string Description { get; set; }

        public int? BankId { get; set; }
        /// <summary>
        /// BankId is nullable, so a channel can exist with no Bank; BankName is a separate string
        /// that is not derived from Bank.
        /// </summary>
        public virtual Bank Bank { get; set; }

        public string BankName { get; set; }   

        public DateTime CreatedOn { get; set; }

        public DateTime ModifiedOn { get; set; }

        [DefaultValue(false)]
        public bool IsDelete { get; set; }
    }
}
