/*
 * Keeps an ElasticsearchIndexStatus per company in the fixed collection
 * ElasticIndexQueueCollection, with lookup, insert and whole-document replacement keyed by
 * CompanyId. Lookups may be served by a secondary, while writes go to the primary, so a lookup
 * right after a write can miss it.
 */
using Dallanix.Data.Interfaces.MongoDocument;
using Dallanix.Data.Models.Mongo;
using MongoDB.Driver;
using System;
using Core.Interface;

namespace Dallanix.Data.Handlers.Mongo
{
    public class ElasticIndexQueueMongoDataHandler : IElasticIndexQueueMongoDataHandler
    {
        /// <summary>
        /// Protected so derived handlers can reach the same context.
        /// </summary>
        protected IMongoDBContext _context;

        private readonly string _collectionName;

        public ElasticIndexQueueMongoDataHandler(IMongoDBContext context)
        {
            _context = context;
            _collectionName = "ElasticIndexQueueCollection";
        }


        /// <summary>
        /// With SecondaryPreferred, this read may come from a replica that lags behind recent
        /// Create or Update calls. Returns null when nothing matches and the first document when
        /// several share the company id.
        /// </summary>
        public ElasticsearchIndexStatus FindByCompanyId(long companyId)
        {
            IMongoCollection<ElasticsearchIndexStatus> _collection =
                _context.Database.GetCollection<ElasticsearchIndexStatus>(_collectionName)
                .WithReadPreference(ReadPreference.SecondaryPreferred);

            FilterDefinition<ElasticsearchIndexStatus> _filter = Builders<ElasticsearchIndexStatus>.Filter.Eq(eq => eq.CompanyId, companyId);
            return _collection.Find(_filter).FirstOrDefault();
        }


        public void Create(ElasticsearchIndexStatus _item)
        {
            try
            {
                _context.Database.GetCollection<ElasticsearchIndexStatus>(_collectionName).InsertOne(_item);
            }
            catch (Exception ex)
            {
                throw new Exception("Insert into Mongo Failed in ElasticIndexQueueMongoDataHandler with error : " + ex.Message, ex);
            }
        }


        /// <summary>
        /// Replaces the company's whole status with _item and throws unless exactly one document
        /// matched. The catch below catches that throw and wraps it again.
        /// </summary>
        public void Update(long _companyId, ElasticsearchIndexStatus _item)
        {
            try
            {
                IMongoCollection<ElasticsearchIndexStatus> _collection = _context.Database.GetCollection<ElasticsearchIndexStatus>(_collectionName);

                ReplaceOneResult _result = _collection.ReplaceOne(a => a.CompanyId == _companyId, _item);
                if (_result.MatchedCount == 1)
                    return;
                else
                    throw new Exception("Updatet into Mongo Failed in ElasticIndexQueueMongoDataHandler with error");
            }
            catch (Exception ex)
            {
                throw new Exception("Updatet into Mongo Failed in ElasticIndexQueueMongoDataHandler with error:" + ex.Message, ex);
            }
        }

    }
}
