using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace Dallanix.Data.MongoDocumentModels
{
    /// <summary>
    /// Company sign-up log, one document per CompanyId. SignUpType and LetCreateDocument are also
    /// written by name through Update.Set, so the property names are the stored field names.
    /// </summary>
    [BsonIgnoreExtraElements]
    public class CompanyLog
    {
        public CompanyLog()
        { }

        [BsonId]
        public ObjectId Id { get; set; }
        public long CompanyId { get; set; }
        public int SignUpType { get; set; }
        public int LetCreateDocument { get; set; }
    }
}
