using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace Dallanix.Data.Models
{
    public class BankMenuItem
    {
        /// <summary>
        /// Stored as a long, so the Id is a numeric key and not a Mongo ObjectId.
        /// </summary>
        public long Id { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Decimal keeps the amount exact, with no binary rounding as double would introduce.
        /// </summary>
        public decimal Value { get; set; }
        public BankingChannelType ChannelType { get; set; }

        /// <summary>
        /// For Icon BankingChannelType.Bank [image/jpeg]
        /// </summary>
        public string Icon { get; set; }

        /// <summary>
        /// For Display Bank Account [BankingChannelType.Bank, BankingChannelType.CreditCard]
        /// </summary>
        public string BankName { get; set; }

        /// <summary>
        /// For Display Bank Account [BankingChannelType.Bank]
        /// </summary>
        public string BranchName { get; set; }
        /// <summary>
        /// [BankingChannelType.CreditCard]
        /// </summary>
        public string CardNumber { get; set; }

        /// <summary>
        /// [BankingChannelType.MoneyTransferOutCard]
        /// </summary>
        public PaymentChannelsType Channel { get; set; }

        /// <summary>
        /// [BankingChannelType.WithdrawAndOtherInCash, BankingChannelType.WithdrawAndOtherCash]
        /// </summary>
        public OtherChannelsType OtherChannelsType { get; set; }

        /// <summary>
        /// For BankReconciliation must be set if ChannelType = BankingChannelType.Bank, BankingChannelType.CreditCard
        /// </summary>
        public string BankAccountNumber { get; set; }

        /// <summary>
        /// BankReconciliation AccountTypeEnum
        /// </summary>
        public int AccountType {get;set;}

        /// <summary>
        /// For BankReconciliation must be set if ChannelType = BankingChannelType.Bank, BankingChannelType.CreditCard
        /// </summary>
        public long ChartOfAccountId { get; set; }
        /// <summary>
        /// Together with Order this places the item in the menu; items appear to be ordered within
        /// their group by Order.
        /// </summary>
        public BankMenuGrouping BankMenuGrouping { get; set; }
        public int Order { get; set; }
    }

    /// <summary>
    /// Values are spaced apart rather than consecutive, so the numeric value is not a position;
    /// ordering between groups comes from the Order fields.
    /// </summary>
    public enum BankMenuGrouping
    {
        BankAccount = 1,
        PaymentIn = 3,
        PaymentOut = 5,
        Others = 9
    }
}
