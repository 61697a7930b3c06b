/*
 * Generic data access for one Mongo collection whose name is fixed at construction, holding
 * TDocument values and reached through a TDBContext. Each method gets the collection fresh from
 * the context's Database and filters on _id, either through the ISimpleMongoDocument cast or the
 * literal "_id" field name. The insert, update, replace and serial-update methods wrap failures in
 * FlowDataException with CreateUpdateError. The find methods return null, lists, or unexecuted
 * IFindFluent queries that callers can refine further. Dispose disposes the injected context.
 */
using Core.Interface;
using Dallanix.Data.Exceptions;
using Dallanix.Data.Interfaces.MongoDocument;
using Dallanix.Data.Models;
using Dallanix.Data.Mongo;
using MongoDB.Bson;
using MongoDB.Driver;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Dallanix.Data.Handlers
{
    public class MongoDataHandler<TDocument, TDBContext> : IMongoDataHandler<TDocument, TDBContext>
        where TDocument : IMongoDocument
        where TDBContext : IMongoDBContext
    {
        private TDBContext _context;
        /// <summary>
        /// Collection name used by every call; GetDBCollectionName exposes it so callers can open
        /// the same collection elsewhere.
        /// </summary>
        private string _dbCollectionName;

        public void Dispose()
        {
            _context.Dispose();
        }

        public MongoDataHandler(TDBContext db, string dbCollectionName)
        {
            _context = db;
            _dbCollectionName = dbCollectionName;
        }

        public TDBContext Context()
        {
            return _context;
        }

        public string GetDBCollectionName()
        {
            return _dbCollectionName;
        }

        public TDocument FindDocument(ObjectId _id)
        {
            var collection = _context.Database.GetCollection<TDocument>(_dbCollectionName);

            // TDocument only promises IMongoDocument, so the filter reaches Id through
            // ISimpleMongoDocument; the driver translates the expression into a query rather than
            // running the cast.
            var filter = Builders<TDocument>.Filter.Eq(eq => ((ISimpleMongoDocument)eq).Id, _id);

            // Returns null when no document has this _id.
            return collection.Find(filter).SingleOrDefault();

        }

        /// <summary>
        /// Nothing runs on the server here: the caller receives the query and can add sort, skip or
        /// limit before enumerating it.
        /// </summary>
        public IFindFluent<TDocument, TDocument> FindDocument(FilterDefinition<TDocument> _query)
        {
            //get collection
            var collection = _context.Database.GetCollection<TDocument>(_dbCollectionName);

            //Execute query where find

            return collection.Find(_query);
        }

        public MongoDB.Driver.IMongoCollection<TDocument> GetCollection()
        {
            var collection = _context.Database.GetCollection<TDocument>(_dbCollectionName);

            return collection;
        }

        /// <summary>
        /// Same collection read as raw BsonDocument, for fields that TDocument does not map.
        /// </summary>
        public MongoDB.Driver.IMongoCollection<BsonDocument> GetBSONCollection()
        {
            var collection = _context.Database.GetCollection<MongoDB.Bson.BsonDocument>(_dbCollectionName);

            return collection;
        }

        public IList<ObjectId> SaveDocument(params TDocument[] _items)
        {
            try
            {
                _context.Database.GetCollection<TDocument>(_dbCollectionName).InsertMany(_items);

                // Reads Id from each item after the insert, so any Id set during the insert is
                // included; the list order follows _items.
                return _items.Select(d => d.Id).ToList();
            }
            catch (Exception _ex)
            {
                // The full exception, including the stack trace, is logged and also copied into
                // the message of the wrapping exception.
                Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Write(_ex.ToString());
                throw new FlowDataException(DataExceptionCode.CreateUpdateError, "Insert into Mongo Failed with error : " + _ex.ToString(), _ex);
            }
        }

        public void UpdateDocumentSerial(ObjectId _id,string DocumentSerial)
        {
            try
            {
                var collection = _context.Database.GetCollection<TDocument>(_dbCollectionName);

                var filter = Builders<TDocument>.Filter.Eq(eq => ((ISimpleMongoDocument)eq).Id, _id);

                // Only DocumentSerial is set; all other fields of the stored document keep their
                // values.
                var updateStatement = Builders<TDocument>.Update.Set(m => m.DocumentSerial, DocumentSerial);

                UpdateResult result = collection.UpdateOne(filter, updateStatement);

                if (result.MatchedCount == 1)
                {
                    return;
                }
                else
                {
                    // Reached when no document has this _id; the catch below wraps it again,
                    // keeping this message.
                    throw new FlowDataException(DataExceptionCode.CreateUpdateError, "Update document serial into mongo failed with error");
                }

            }
            catch (Exception _ex)
            {
                throw new FlowDataException(DataExceptionCode.CreateUpdateError, _ex.Message,_ex);
            }
        }

        public void ReplaceDocument(ObjectId _id, TDocument _item)
        {

            try
            {
                var collection = _context.Database.GetCollection<TDocument>(_dbCollectionName);

                var filter = Builders<TDocument>.Filter.Eq(eq => ((ISimpleMongoDocument)eq).Id, _id);
                
                // Without upsert, an unknown _id inserts nothing and gives MatchedCount 0, which
                // leads to the throw below.
                var result = collection.ReplaceOne(filter, _item);

                if (result.MatchedCount == 1)
                {
                    return;
                }
                else
                {
                    throw new FlowDataException(DataExceptionCode.CreateUpdateError, "Replace Mongo Failed with error");
                }

            }
            catch (Exception _ex)
            {
                throw new FlowDataException(DataExceptionCode.CreateUpdateError, "ReplaceMongo Failed with error:" + _ex.Message, _ex);
            }

        }


        public void UpdateDocument(ObjectId _id, UpdateDefinition<TDocument> _updateStatement)
        {

            try
            {
                var collection = _context.Database.GetCollection<TDocument>(_dbCollectionName);

                var filter = Builders<TDocument>.Filter.Eq(eq => ((ISimpleMongoDocument)eq).Id, _id);

                UpdateResult result = collection.UpdateOne(filter, _updateStatement);

                // Matched rather than modified, so an update definition that changes nothing still
                // returns normally.
                if (result.MatchedCount == 1)
                {
                    return;
                }
                else
                {
                    throw new FlowDataException(DataExceptionCode.CreateUpdateError, "Insert into Mongo Failed with error");
                }

            }
            catch (Exception _ex)
            {
                throw new FlowDataException(DataExceptionCode.CreateUpdateError, "Insert into Mongo Failed with error:" + _ex.Message,_ex);
            }
        }

        public IList<TDocument> FindDocuments(List<ObjectId> DocumentIds)
        {
            var collection = _context.Database.GetCollection<TDocument>(_dbCollectionName);

            // An $in filter on _id: an empty list matches nothing and yields an empty result, a
            // repeated id still returns its document once, and the result order does not follow
            // DocumentIds.
            var _filter = Builders<TDocument>.Filter.In("_id", new BsonArray(DocumentIds));

            return collection.Find(_filter).ToList();
        }

        /// <summary>
        /// Same filter as FindDocuments, returned unexecuted so the caller can page or stream the
        /// results.
        /// </summary>
        public IFindFluent<TDocument, TDocument> GetCursor(List<ObjectId> DocumentIds)
        {
            var collection = _context.Database.GetCollection<TDocument>(_dbCollectionName);

            var _filter = Builders<TDocument>.Filter.In("_id", new BsonArray(DocumentIds));

            return collection.Find(_filter);
        }

        public DeleteResult DeleteMany(FilterDefinition<TDocument> filter)
        {
            // Not wrapped in try/catch, so driver errors reach the caller unchanged; an empty
            // filter matches, and therefore deletes, every document in the collection.
            return _context.Database.GetCollection<TDocument>(_dbCollectionName).DeleteMany(filter);
        }
    }
}
