/*
 * Maps one amphur record stored in MongoDB under an ObjectId, linked to its province and GeoId by
 * plain integer ids.
 */
using Dallanix.Data.Interfaces.MongoDocument;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace Dallanix.Data
{
    /// <summary>
    /// Stored fields with no matching property are skipped on read instead of failing
    /// deserialization.
    /// </summary>
    [BsonIgnoreExtraElements]
    public class Amphur : ISimpleMongoDocument
    {
        [BsonId]
        public ObjectId Id { get; set; }
        public int ProvinceId { get; set; }
        public int AmphurId { get; set; }
        public string AmphurName { get; set; }
        public int AmphurCode { get; set; }
        public int GeoId { get; set; }
    }
}
