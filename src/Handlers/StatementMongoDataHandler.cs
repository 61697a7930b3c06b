/*
 * Reads and writes bank statement documents in one MongoDB collection, named from
 * MongoDBCollection.BankStatement, through the database held by an IMongoDBContext. Each method
 * looks the collection up again from that context, so they share only the context and can be
 * called in any order. Single-document lookups and updates match on the statement Id, and batch
 * lookups match on a list of ids. Transactions are stored inside each statement document, so
 * transaction searches query the parent statement and return or flatten its Transactions array.
 */
using Core.Interface;
using Dallanix.Data.Models.Mongo;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using MongoDB.Driver;
using PagedList;
using System;
using System.Collections.Generic;
using System.Data.Entity.SqlServer;
using System.Linq;
using System.Linq.Expressions;


using Dallanix.Data.Mongo;

namespace Dallanix.Data.Handlers
{
    public class StatementMongoDataHandler
    {

        /// <summary>
        /// Shared by every method; Dispose passes disposal on to this context, so the handler
        /// should not be used afterwards.
        /// </summary>
        private IMongoDBContext _context;
        public StatementMongoDataHandler(IMongoDBContext context)
        {
            _context = context;
        }
        public void Dispose()
        {
            _context.Dispose();
        }
        /// <summary>
        /// Builds its own MongoDBContext from a connection string and database name instead of
        /// taking one that is passed in.
        /// </summary>
        public StatementMongoDataHandler(string connectionstring, string databaseName)
        {
            _context = new MongoDBContext(connectionstring, databaseName);
        }

        public StatementMongoDataHandler(MongoDBContext db)
        {
            _context = db;
        }

        public IMongoDBContext Context()
        {
            return _context;
        }        


        /// <summary>
        /// Single() throws if no statement has this id.
        /// </summary>
        public MongoBankStatement FindDocument(ObjectId _id)
        {
            var _collection = _context.Database.GetCollection<MongoBankStatement>(MongoDBCollection.BankStatement.ToString());

            var _filter = Builders<MongoBankStatement>.Filter.Eq(eq => eq.Id, _id);
            return _collection.Find(_filter).Single();
        }

        public MongoBankStatement FindByTransaction(ObjectId _id)
        {
          
            var _collection = _context.Database.GetCollection<MongoBankStatement>(MongoDBCollection.BankStatement.ToString());

            // ElemMatch matches a statement if any element of its Transactions array has the given
            // id. The whole parent statement is returned, not the transaction. Single() throws
            // when no statement or more than one statement holds that id.
            var _filter = Builders<MongoBankStatement>.Filter.ElemMatch(eq => eq.Transactions, tran => tran.Id == _id);         
            
            return _collection.Find(_filter).Single();
        }

        /// <summary>
        /// Returns the query without running it, so the caller can add sort, skip or limit before
        /// it runs.
        /// </summary>
        public IFindFluent<MongoBankStatement, MongoBankStatement> FindDocument(FilterDefinition<MongoBankStatement> _query)
        {
            var _collection = _context.Database.GetCollection<MongoBankStatement>(MongoDBCollection.BankStatement.ToString());

            return _collection.Find(_query);
        }

        public IMongoCollection<MongoBankStatement> GetCollection()
        {
            return _context.Database.GetCollection<MongoBankStatement>(MongoDBCollection.BankStatement.ToString());
        }
        /// <summary>
        /// Same collection as GetCollection but untyped, for raw BSON access without the
        /// MongoBankStatement mapping.
        /// </summary>
        public IMongoCollection<BsonDocument> GetBSONCollection()
        {
            return _context.Database.GetCollection<BsonDocument>(MongoDBCollection.BankStatement.ToString());
        }

        public ObjectId SaveDocument(MongoBankStatement _item)
        {            

            try
            {           

                var _collection = _context.Database.GetCollection<MongoBankStatement>(MongoDBCollection.BankStatement.ToString());

                // The item's Id is read only after InsertOne, so an id assigned during the insert
                // is the one returned.
                _collection.InsertOne(_item);

                return _item.Id;
            }
            catch (Exception ex)
            {
                throw new Exception("Insert into Mongo Failed with error : " + ex.Message, ex);
            }
        }

        

        public void UpdateDocument(ObjectId _id, UpdateDefinition<MongoBankStatement> _updateStatement)
        {
            try
            {

                var _collection = _context.Database.GetCollection<MongoBankStatement>(MongoDBCollection.BankStatement.ToString());

                var _filter = Builders<MongoBankStatement>.Filter.Eq(eq => eq.Id, _id);

                var _result = _collection.UpdateOne(_filter, _updateStatement);

                // Success needs exactly one modified document. A missing id, an update that
                // changes nothing, or an unacknowledged write with no count all reach the throw
                // below.
                if (_result.IsModifiedCountAvailable && _result.ModifiedCount == 1)
                {
                    return;
                }
                else
                {
                    throw new Exception("Insert into Mongo Failed with error");
                }
            }
            catch (Exception ex)
            {
                // This catch also wraps the exception thrown just above, so callers get an outer
                // exception with the original as InnerException.
                throw new Exception("Insert into Mongo Failed with error:" + ex.Message, ex);
            }
        }

        public List<MongoBankStatement> FindDocuments(List<ObjectId> DocumentIds)
        {
            var _collection = _context.Database.GetCollection<MongoBankStatement>(MongoDBCollection.BankStatement.ToString());
            
            // An $in filter on _id, so ids that match nothing are skipped rather than raising an
            // error, and an empty list returns an empty result.
            var _filter = Builders<MongoBankStatement>.Filter.In("_id", new BsonArray(DocumentIds));

            return _collection.Find(_filter).ToList();
        }      

        /// <summary>
        /// Uses the same id filter as FindDocuments but returns the unexecuted query.
        /// </summary>
        public IFindFluent<MongoBankStatement, MongoBankStatement> GetCursor(List<ObjectId> DocumentIds)
        {
            var _collection = _context.Database.GetCollection<MongoBankStatement>(MongoDBCollection.BankStatement.ToString());

            var _filter = Builders<MongoBankStatement>.Filter.In("_id", new BsonArray(DocumentIds));

            return _collection.Find(_filter);
        }        

        /// <summary>
        /// Runs GetCursor and joins every returned statement's Transactions into one list, in the
        /// order the statements come back.
        /// </summary>
        public List<MongoStatementTransaction> GetProductsInDocuments(List<ObjectId> DocumentIds)
        {
            var transactionLists = GetCursor(DocumentIds).ToList().Select(ob => ob.Transactions);

            List<MongoStatementTransaction> _result = new List<MongoStatementTransaction>();

            foreach (var item in transactionLists)
            {
                _result.AddRange(item.ToList<MongoStatementTransaction>());
            }

            return _result;
        }

        public List<MongoBankStatement> FindDocumentsInMonth(int month)
        {
            var _collection = _context.Database.GetCollection<MongoBankStatement>(MongoDBCollection.BankStatement.ToString());
            
            // Compares only month numbers, so the year is ignored. With month 3, a statement from
            // 2 March to 28 March matches, but one from 28 March to 3 April does not.
            var _filter = Builders<MongoBankStatement>.Filter.Where(dc => (dc.StartDate.Month == month && dc.EndDate.Month == month));

            return _collection.Find(_filter).ToList();
        }

        public List<MongoStatementTransaction> FindTransactions(long companyId, long bankId, DateTime? startDate = null, DateTime? endDate= null, int? pageNumber = null, int? pageSize = null)
        {
            return new List<MongoStatementTransaction>();
        }
    }
}
