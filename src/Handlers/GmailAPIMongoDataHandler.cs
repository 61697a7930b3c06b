/*
 * Reads and writes per-company Gmail API settings in the collection named by
 * MongoDBCollection.GmailSettings, with CompanyId as the lookup key. Find fetches a company's
 * record, UpdateSettings applies a partial update definition to it, ReplaceSettings swaps the
 * whole stored record, and SaveSettings inserts a new one. Every method reaches the collection
 * through the single injected context, which Dispose disposes.
 */
using Core.Interface;
using Dallanix.Data.Exceptions;
using Dallanix.Data.Interfaces.MongoDocument;
using Dallanix.Data.Models;
using Dallanix.Data.Mongo;
using MongoDB.Bson;
using MongoDB.Driver;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace Dallanix.Data.Handlers
{
    public class GmailAPIMongoDataHandler
    {
        private IMongoDBContext _context;

        /// <summary>
        /// Disposes the context passed to the constructor, so that context cannot be used
        /// afterwards by this handler or by anyone else who holds it.
        /// </summary>
        public void Dispose()
        {
            _context.Dispose();
        }

        public GmailAPIMongoDataHandler(IMongoDBContext db)
        {
            _context = db;
        }

        public IMongoDBContext Context()
        {
            return _context;
        }

        public GmailAPIRecord Find(long _companyid)
        {

            var collection = _context.Database.GetCollection<GmailAPIRecord>(MongoDBCollection.GmailSettings.ToString());

            var filter = Builders<GmailAPIRecord>.Filter.Eq(eq => eq.CompanyId, _companyid);


            // Returns null when the company has no record, and throws if more than one record
            // carries the same CompanyId.
            return collection.Find(filter).SingleOrDefault();

        }

        public void UpdateSettings(long _companyid, UpdateDefinition<GmailAPIRecord>  _updateStatement)
        {

            try
            {
                var collection = _context.Database.GetCollection<GmailAPIRecord>(MongoDBCollection.GmailSettings.ToString());

                var filter = Builders<GmailAPIRecord>.Filter.Eq(eq => eq.CompanyId, _companyid);

                UpdateResult result = collection.UpdateOne(filter, _updateStatement);

                // MatchedCount counts matched records, not changed ones, so an update that leaves
                // the values as they were still succeeds; a company with no record gives 0 and
                // throws.
                if (result.MatchedCount == 1)
                {
                    return;
                }
                else
                {
                    throw new Exception("Update into Mongo Failed with error");
                }

            }
            catch (Exception _ex)
            {
                // This also wraps the no-match exception thrown just above, so the caller sees the
                // message twice, joined by the colon.
                throw new Exception("Update into Mongo Failed with error:" + _ex.Message, _ex);
            }           

        }


        public bool ReplaceSettings(long _companyid, GmailAPIRecord _update)
        {
            try
            {
                var collection = _context.Database.GetCollection<GmailAPIRecord>(MongoDBCollection.GmailSettings.ToString());

                var filter = Builders<GmailAPIRecord>.Filter.Eq(eq => eq.CompanyId, _companyid);

                var result = collection.ReplaceOne(filter, _update);

                // ReplaceOne is called without upsert, so a missing company is not inserted here;
                // it falls to the throw instead.
                if (result.MatchedCount == 1)
                {
                    return true;
                }
                else
                {
                    throw new Exception("Update into Mongo Failed with error");
                }

            }
            catch (Exception _ex)
            {
                throw new Exception("Update into Mongo Failed with error:" + _ex.Message, _ex);
            }
        }

        public bool SaveSettings( GmailAPIRecord _item)
        {
            try
            {
                _context.Database.GetCollection<GmailAPIRecord>(MongoDBCollection.GmailSettings.ToString()).InsertOne(_item);

                return true;
            }
            catch (Exception)
            {
                // Any insert failure, including a duplicate key, comes back only as false, and the
                // exception itself is not passed on.
                return false;
            }
        }


    }
}
