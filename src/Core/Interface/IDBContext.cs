using MongoDB.Driver;

namespace Core.Interface
{
    /// <summary>
    /// A database context that hands out its MongoDB database.
    /// </summary>
    public interface IDBContext
    {
        IMongoDatabase Database { get; }
    }
}
