using System;

namespace Core.Interface
{
    /// <summary>
    /// The general-ledger MongoDB database (BookOfAccounts, ProductInventory).
    /// </summary>
    public interface IGLMongoDBContext : IDBContext, IDisposable
    {
    }
}
