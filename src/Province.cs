/*
 * Maps one province record from MongoDB under an ObjectId with an integer id, name, code and
 * GeoId; unknown stored fields are skipped.
 */
using Dallanix.Data.Interfaces.MongoDocument;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace Dallanix.Data
{
    [BsonIgnoreExtraElements]
    public class Province : ISimpleMongoDocument
    {
        [BsonId]
        public ObjectId Id { get; set; }
        public int ProvinceId { get; set; }
        public string ProvinceName { get; set; }
        public int ProvinceCode { get; set; }
        public int GeoId { get; set; }
    }
}
