/*
 * Gives typed read, insert, replace, update and delete access to one MongoDB collection, chosen by
 * the name passed to the constructor. Every operation looks the collection up again from the
 * context's database by that stored name, so no collection handle is kept between calls. Insert,
 * replace and update wrap driver errors in FlowDataException with CreateUpdateError, and replace
 * and update also fail unless exactly one document matched the id. Three interface members always
 * throw NotSupportedException.
 */
using Dallanix.Data.Exceptions;
using Dallanix.Data.Interfaces.MongoDocument;
using Dallanix.Data.Handlers.Mongo;
using Core.Interface;
using MongoDB.Bson;
using MongoDB.Driver;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dallanix.Data.Handlers.Mongo
{
    public class SimpleMongoHandler<TDocument, TDBContext> :
        IMongoDataHandler<TDocument, TDBContext>
        where TDocument : ISimpleMongoDocument
        where TDBContext : IDBContext
    {
        TDBContext _context;
        string _dbCollectionName;
        public SimpleMongoHandler(TDBContext db, string dbCollectionName)
        {
            _context = db;
            _dbCollectionName = dbCollectionName;
        }

        public TDBContext Context()
        {
            return _context;
        }

        /// <summary>
        /// SingleOrDefault returns the default value when no document has that Id and throws if
        /// more than one matches.
        /// </summary>
        public TDocument FindDocument(ObjectId _id)
        {
            return _context.Database.GetCollection<TDocument>(_dbCollectionName).Find(Builders<TDocument>.Filter.Eq(eq => eq.Id, _id)).SingleOrDefault();
        }

        /// <summary>
        /// Returns the unexecuted find, so callers can add sort, limit or projection before running
        /// it.
        /// </summary>
        public IFindFluent<TDocument, TDocument> FindDocument(FilterDefinition<TDocument> _query)
        {
            return _context.Database.GetCollection<TDocument>(_dbCollectionName).Find(_query);
        }

        public IList<TDocument> FindDocuments(List<ObjectId> DocumentIds)
        {
            // Matches on the raw _id field name with the ids wrapped in a BsonArray; an empty list
            // matches nothing.
            return _context.Database.GetCollection<TDocument>(_dbCollectionName).Find(Builders<TDocument>.Filter.In("_id", new BsonArray(DocumentIds))).ToList();
        }

        public IMongoCollection<BsonDocument> GetBSONCollection()
        {
            // Always throws; this handler exposes only the typed collection.
            throw new NotSupportedException();
        }

        public IMongoCollection<TDocument> GetCollection()
        {
            return _context.Database.GetCollection<TDocument>(_dbCollectionName);
        }

        public IFindFluent<TDocument, TDocument> GetCursor(List<ObjectId> DocumentIds)
        {
            throw new NotSupportedException();
        }

        public string GetDBCollectionName()
        {
            return _dbCollectionName;
        }

        public void ReplaceDocument(ObjectId _id, TDocument _item)
        {
            var collection = _context.Database.GetCollection<TDocument>(_dbCollectionName);

            try
            {
                // MatchedCount counts documents found rather than changed, so replacing with
                // identical content still succeeds; zero matches throws, and that exception is
                // caught below and rewrapped with its message appended.
                var result = collection.ReplaceOne(Builders<TDocument>.Filter.Eq(eq => eq.Id, _id), _item);
                if (result.MatchedCount == 1)
                {
                    return;
                }
                throw new FlowDataException(DataExceptionCode.CreateUpdateError, "Replace Mongo Failed with error");
            }
            catch (Exception e)
            {
                throw new FlowDataException(DataExceptionCode.CreateUpdateError, "ReplaceMongo Failed with error:" + e.Message, e);
            }
        }

        public IList<ObjectId> SaveDocument(params TDocument[] _items)
        {
            try
            {
                // InsertMany sends all items in one call; on failure the full exception is logged
                // before being wrapped.
                _context.Database.GetCollection<TDocument>(_dbCollectionName).InsertMany(_items);
                // Ids are read after the insert and returned in the same order as _items.
                return _items.Select(d => d.Id).ToList();
            }
            catch (Exception e)
            {
                Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Write(e.ToString());
                throw new FlowDataException(DataExceptionCode.CreateUpdateError, "Insert into Mongo Failed with error : " + e.ToString(), e);
            }
        }

        public void UpdateDocument(ObjectId _id, UpdateDefinition<TDocument> _updateStatement)
        {
            var collection = _context.Database.GetCollection<TDocument>(_dbCollectionName);

            try
            {
                // Same single-match rule as ReplaceDocument: an unknown id raises, and the catch
                // below rewraps that exception.
                var result = collection.UpdateOne(Builders<TDocument>.Filter.Eq(eq => eq.Id, _id), _updateStatement);
                if (result.MatchedCount == 1)
                {
                    return;
                }
                throw new FlowDataException(DataExceptionCode.CreateUpdateError, "Insert into Mongo Failed with error");
            }
            catch (Exception e)
            {
                throw new FlowDataException(DataExceptionCode.CreateUpdateError, "Insert into Mongo Failed with error:" + e.Message, e);
            }
        }

        public void UpdateDocumentSerial(ObjectId _id, string DocumentSerial)
        {
            // Always throws; serial updates are not handled here.
            throw new NotSupportedException();
        }

        public DeleteResult DeleteMany(FilterDefinition<TDocument> filter)
        {
            // Unlike the other writes, errors here are not wrapped, and the driver's DeleteResult
            // is returned as is.
            return _context.Database.GetCollection<TDocument>(_dbCollectionName).DeleteMany(filter);
        }
    }
}
