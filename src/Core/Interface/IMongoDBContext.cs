using System;

namespace Core.Interface
{
    /// <summary>
    /// The main MongoDB database.
    /// </summary>
    public interface IMongoDBContext : IDBContext, IDisposable
    {
    }
}
