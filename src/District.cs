/*
 * Maps one district record read from MongoDB under an ObjectId, with integer ids pointing to its
 * amphur, province and GeoId; unknown stored fields are skipped.
 */
using Dallanix.Data.Interfaces.MongoDocument;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace Dallanix.Data
{
    [BsonIgnoreExtraElements]
    public class District : ISimpleMongoDocument
    {
        [BsonId]
        public ObjectId Id { get; set; }
        public int DistrictId { get; set; }
        public int DistrictCode { get; set; }
        public string DistrictName { get; set; }
        public int AmphurId { get; set; }
        public int ProvinceId { get; set; }
        public int GeoId { get; set; }
    }
}
