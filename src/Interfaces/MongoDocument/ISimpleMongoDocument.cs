/*
 * Minimal Mongo document with an ObjectId key, required of every TMongo in IMongoDataHandler.
 */
using MongoDB.Bson;

namespace Dallanix.Data.Interfaces.MongoDocument
{
    public interface ISimpleMongoDocument
    {
        ObjectId Id { get; set; }
    }
}
