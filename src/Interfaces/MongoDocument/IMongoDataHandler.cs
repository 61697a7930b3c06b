using Core.Interface;
using Dallanix.Data.Mongo;
using MongoDB.Bson;
using MongoDB.Driver;
using System.Collections.Generic;

namespace Dallanix.Data.Interfaces.MongoDocument
{
    /// <summary>
    /// Generic document-store handler keyed by ObjectId.
    /// </summary>
    public interface IMongoDataHandler<TMongo, TContext>
        where TMongo : ISimpleMongoDocument
        where TContext : IDBContext
    {
        /// <summary>
        /// Context type fixed by TContext.
        /// </summary>
        TContext Context();

        /// <summary>
        /// Collection name that the handler reads and writes.
        /// </summary>
        string GetDBCollectionName();

        TMongo FindDocument(ObjectId _id);

        /// <summary>
        /// Saves the document.
        /// </summary>
        /// <param name="_item">The item.</param>
        /// <returns></returns>
        IList<ObjectId> SaveDocument(params TMongo[] _item);

        /// <summary>
        /// Updates the document.
        /// </summary>
        /// <param name="_id">The identifier.</param>
        /// <param name="_updateStatement">The update statement.</param>
        void UpdateDocument(ObjectId _id, UpdateDefinition<TMongo> _updateStatement);

        /// <summary>
        /// Replaces the document.
        /// </summary>
        /// <param name="_id">The identifier.</param>
        /// <param name="_item">The item.</param>
        void ReplaceDocument(ObjectId _id, TMongo _item);

        /// <summary>
        /// Updates the document serial.
        /// </summary>
        /// <param name="_id">The identifier.</param>
        /// <param name="DocumentSerial">The document serial.</param>
        void UpdateDocumentSerial(ObjectId _id, string DocumentSerial);

        /// <summary>
        /// Loads all listed ids at once; GetCursor returns the same set unexecuted.
        /// </summary>
        IList<TMongo> FindDocuments(List<ObjectId> DocumentIds);

        IFindFluent<TMongo, TMongo> GetCursor(List<ObjectId> DocumentIds);

        /// <summary>
        /// Returns a fluent find so callers can add sort or limit.
        /// </summary>
        IFindFluent<TMongo, TMongo> FindDocument(FilterDefinition<TMongo> _query);

        /// <summary>
        /// Gets the require collection.
        /// </summary>
        /// <returns></returns>
        IMongoCollection<TMongo> GetCollection();

        /// <summary>
        /// Gets the require collection.
        /// </summary>
        /// <returns></returns>
        IMongoCollection<BsonDocument> GetBSONCollection();

        /// <summary>
        /// Deletes every document matching the filter.
        /// </summary>
        DeleteResult DeleteMany(FilterDefinition<TMongo> filter);
    }
}
