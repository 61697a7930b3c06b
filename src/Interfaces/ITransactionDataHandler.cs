namespace Dallanix.Data.Interfaces
{
    /// <summary>
    /// The generic handler over journal entries.
    /// </summary>
    public interface ITransactionDataHandler : IDataHandler<JournalEntry>
    {
    }
}
