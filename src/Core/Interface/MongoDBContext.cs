using MongoDB.Driver;

namespace Core.Interface
{
    /// <summary>
    /// Opens one database through its own MongoClient; Dispose disposes that client.
    /// </summary>
    public class MongoDBContext : IMongoDBContext, IGLMongoDBContext
    {
        private readonly MongoClient _client;

        public MongoDBContext(string connectionString, string databaseName)
        {
            _client = new MongoClient(connectionString);
            Database = _client.GetDatabase(databaseName);
        }

        public IMongoDatabase Database { get; private set; }

        public void Dispose()
        {
            _client.Dispose();
        }
    }
}
