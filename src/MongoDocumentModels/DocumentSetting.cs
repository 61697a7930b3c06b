using MongoDB.Bson.Serialization.Attributes;

namespace Dallanix.Data.MongoDocumentModels
{
    /// <summary>
    /// Sub-document of CompanyGlobalSetting. Stored fields with no matching property are skipped
    /// on read.
    /// </summary>
    [BsonIgnoreExtraElements]
    public class DocumentSetting
    {
        public DocumentSetting()
        { }
    }
}
