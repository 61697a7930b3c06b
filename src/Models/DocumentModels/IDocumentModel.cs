/*
 * Pairs an IDocument with its IMongoDocument counterpart. The generic form keeps both typed, and
 * the plain form uses the base interfaces.
 */
using Dallanix.Data.Mongo;

namespace Dallanix.Data.Models.DocumentModels
{
    public interface IDocumentModel
    {
        IDocument Document { get; set; }

        IMongoDocument JsonDocument { get; set; }
    }

    public interface IDocumentModel<T, JsonType>
        where T : IDocument
        where JsonType : IMongoDocument
    {
        T Current { get; set; }
        JsonType CurrentJson { get; set; }
    }
}
