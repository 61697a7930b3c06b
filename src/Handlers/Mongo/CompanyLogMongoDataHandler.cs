/*
 * Keeps a CompanyLog per company id in the CompanyLog collection and offers a lookup and two
 * single-field upserts. The two obsolete methods swallow any exception and report failure by
 * returning false. The upsert methods instead rethrow errors through
 * DallaNixException.CreateSystemException as critical database errors. All methods use the context
 * given to the constructor.
 */
using System;
using Core.Interface;
using Dallanix.Data.MongoDocumentModels;
using MongoDB.Driver;

namespace Dallanix.Data.Handlers.Mongo
{
    public class CompanyLogMongoDataHandler
    {
        private IMongoDBContext _context;

        public void Dispose()
        {
            _context.Dispose();
        }

        public CompanyLogMongoDataHandler(IMongoDBContext db)
        {
            _context = db;
        }

        public IMongoDBContext Context()
        {
            return _context;
        }

        /// <summary>
        /// Any exception during the insert is discarded and turned into false, so the caller cannot
        /// tell why it failed.
        /// </summary>
        [Obsolete("Wait for delete (only used in CreateOnBoardingOld)")]
        public Boolean SaveCompanyLog(CompanyLog _item)
        {
            try
            {
                _context.Database.GetCollection<CompanyLog>(MongoDBCollection.CompanyLog.ToString())
                    .InsertOne(_item);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Replaces the whole stored log whose CompanyId equals the item's, so fields absent from
        /// the item are lost. Returns true only when exactly one log matched, and false on no match
        /// or on any exception.
        /// </summary>
        [Obsolete("Wait for delete (only used in CreateOnBoardingOld)")]
        public Boolean UpdateCompanyLog(CompanyLog _item)
        {
            try
            {
                IMongoCollection<CompanyLog> _collection =
                    _context.Database.GetCollection<CompanyLog>(MongoDBCollection.CompanyLog.ToString());

                FilterDefinition<CompanyLog> _filter =
                    Builders<CompanyLog>.Filter.Eq(eq => eq.CompanyId, _item.CompanyId);

                ReplaceOneResult _result = _collection.ReplaceOne(_filter, _item);

                if (_result.MatchedCount == 1)
                    return true;
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the company's log or null. SingleOrDefault throws if two logs share the
        /// CompanyId.
        /// </summary>
        public CompanyLog FindCompanyLog(long _companyid)
        {
            IMongoCollection<CompanyLog> _collection =
                _context.Database.GetCollection<CompanyLog>(MongoDBCollection.CompanyLog.ToString());

            FilterDefinition<CompanyLog> _filter = Builders<CompanyLog>.Filter.Eq(eq => eq.CompanyId, _companyid);

            return _collection.Find(_filter).SingleOrDefault();
        }


        /// <summary>
        /// Sets SignUpType by element name, so the string must match the stored field name. With
        /// IsUpsert, a company without a log gets a new document holding the CompanyId from the
        /// filter, this field and a generated _id.
        /// </summary>
        public bool UpdateSignUpType(long companyId, int signUpType)
        {
            try
            {
                var res = _context.Database
                    .GetCollection<CompanyLog>(MongoDBCollection.CompanyLog.ToString())
                    .UpdateOne(
                        filter: Builders<CompanyLog>.Filter.Eq(c => c.CompanyId, companyId),
                        update: Builders<CompanyLog>.Update.Set<int>("SignUpType", signUpType),
                        new UpdateOptions { IsUpsert = true });
                // A match (even with the value already stored) or an upserted insert is success.
                return res.IsAcknowledged && (res.MatchedCount > 0 || res.UpsertedId != null);
            }
            catch (Exception ex)
            {
                throw DallaNixException.CreateSystemException(ErrorLevel.Critical, LogType.DatabaseError, ex);
            }
        }

        /// <summary>
        /// Same upsert pattern as UpdateSignUpType, writing the LetCreateDocument field instead.
        /// </summary>
        public bool UpdateLetCreateDocument(long companyId, int letCreateDocument)
        {
            try
            {
                var res = _context.Database
                    .GetCollection<CompanyLog>(MongoDBCollection.CompanyLog.ToString())
                    .UpdateOne(
                        filter: Builders<CompanyLog>.Filter.Eq(c => c.CompanyId, companyId),
                        update: Builders<CompanyLog>.Update.Set<int>("LetCreateDocument", letCreateDocument),
                        new UpdateOptions { IsUpsert = true });
                return res.IsAcknowledged && (res.MatchedCount > 0 || res.UpsertedId != null);
            }
            catch (Exception ex)
            {
                throw DallaNixException.CreateSystemException(ErrorLevel.Critical, LogType.DatabaseError, ex);
            }
        }
    }
}
