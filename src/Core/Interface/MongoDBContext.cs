using MongoDB.Driver;

namespace Core.Interface
{
    /// <summary>
    /// Opens one database through its own MongoClient. Handlers dispose their context after a call,
    /// and some go on reading it afterwards (UserLogMongoHandler.UpgradePremiumReferralConversion),
    /// so Dispose closes the client and the next use of Database opens a new one.
    /// </summary>
    public class MongoDBContext : IMongoDBContext, IGLMongoDBContext
    {
        private readonly string _connectionString;
        private readonly string _databaseName;
        private MongoClient _client;

        public MongoDBContext(string connectionString, string databaseName)
        {
            _connectionString = connectionString;
            _databaseName = databaseName;
        }

        public IMongoDatabase Database
        {
            get
            {
                if (_client == null)
                {
                    _client = new MongoClient(_connectionString);
                }
                return _client.GetDatabase(_databaseName);
            }
        }

        public void Dispose()
        {
            if (_client != null)
            {
                _client.Dispose();
                _client = null;
            }
        }
    }
}
