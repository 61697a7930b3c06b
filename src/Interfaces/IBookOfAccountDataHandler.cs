namespace Dallanix.Data.Interfaces
{
    /// <summary>
    /// The generic handler over BookOfAccount rows.
    /// </summary>
    public interface IBookOfAccountDataHandler : IDataHandler<BookOfAccount>
    {
    }
}
