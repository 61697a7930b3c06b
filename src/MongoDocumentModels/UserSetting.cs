using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace Dallanix.Data.MongoDocumentModels
{
    /// <summary>
    /// One settings document per company and user pair. Stored fields with no matching property
    /// are skipped on read.
    /// </summary>
    [BsonIgnoreExtraElements]
    public class UserSetting
    {
        public UserSetting()
        { }

        [BsonId]
        public ObjectId Id { get; set; }
        public long CompanyId { get; set; }
        public long UserId { get; set; }
    }
}
