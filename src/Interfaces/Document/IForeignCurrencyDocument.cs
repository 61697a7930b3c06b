namespace Dallanix.Data.Interfaces.Document
{
    /// <summary>
    /// ExchangeRate converts ForeignValue into Value. For example, 100 at rate 35 gives 3500.
    /// </summary>
    public interface IForeignCurrencyDocument
    {
        /// <summary>
        /// When false, the currency fields are ignored.
        /// </summary>
        bool IsForeignCurrency { get; set; }

        /// <summary>
        /// Foreign Currency in string format that supports United State Dollar (USD)
        /// </summary>
        Currency? ForeignCurrency { get; set; }

        /// <summary>
        /// Exchange Rate that is used between local currency and foreign currency.
        /// </summary>
        decimal? ExchangeRate { get; set; }

        /// <summary>
        /// Value of document in foreign currency.
        /// </summary>
        decimal? ForeignValue { get; set; }
    }
}
