/*
 * Stores and looks up payroll transfer file queue entries in the PayrollQueue collection. Entries
 * can be looked up by Id, by Status, by one or several ReferenceIds, or by a CreatedOn window.
 * CreateQueue inserts an entry and returns its Id, and UpdateQueue replaces a stored entry as a
 * whole. Insert and replace failures are rethrown as plain Exception with the driver's message,
 * while the finds pass driver errors through unchanged.
 */
using Core.Interface;
using Dallanix.Data.Models;
using MongoDB.Bson;
using MongoDB.Driver;
using System;
using System.Collections.Generic;
using System.Linq;
using Dallanix.Data.Exceptions;
using Dallanix.Data.Models.PayrollModels;

namespace Dallanix.Data.Handlers
{
    /// <summary>
    /// Payroll Transfer File Queue Data Handler
    /// </summary>
    public class PayrollTransferFileQueueDataHandler
    {
        private IMongoDBContext _context;

        public void Dispose()
        {
            _context.Dispose();
        }

        public PayrollTransferFileQueueDataHandler(IMongoDBContext db)
        {
            _context = db;
        }

        public IMongoDBContext Context()
        {
            return _context;
        }

        public PayrollQueue Find(ObjectId _id)
        {
            var collection = _context.Database.GetCollection<PayrollQueue>(MongoDBCollection.PayrollQueue.ToString());
            FilterDefinition<PayrollQueue> filter = Builders<PayrollQueue>.Filter.Eq(eq => eq.Id, _id);
            // FirstOrDefault returns null when the id is absent.
            return collection.Find(filter).FirstOrDefault();
        }

        public List<PayrollQueue> Find(PayrollQueueStatus _status)
        {
            var collection = _context.Database.GetCollection<PayrollQueue>(MongoDBCollection.PayrollQueue.ToString());
            FilterDefinition<PayrollQueue> filter = Builders<PayrollQueue>.Filter.Eq(eq => eq.Status, _status);
            return collection.Find(filter).ToList();
        }

        public List<PayrollQueue> Find(string _referenceId)
        {
            var collection = _context.Database.GetCollection<PayrollQueue>(MongoDBCollection.PayrollQueue.ToString());
            FilterDefinition<PayrollQueue> filter = Builders<PayrollQueue>.Filter.Eq(eq => eq.ReferenceId, _referenceId);
            // Several entries may share a ReferenceId, so all matches are returned, in no set
            // order.
            return collection.Find(filter).ToList();
        }

        public List<PayrollQueue> Find(List<string> _referenceIds)
        {
            var collection = _context.Database.GetCollection<PayrollQueue>(MongoDBCollection.PayrollQueue.ToString());
            // An empty _referenceIds list matches no entries and returns an empty list.
            FilterDefinition<PayrollQueue> filter = Builders<PayrollQueue>.Filter.In(eq => eq.ReferenceId, _referenceIds);
            return collection.Find(filter).ToList();
        }

        /// <summary>
        /// Find queue by created on date
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public List<PayrollQueue> Find(DateTime startDate,DateTime endDate)
        {
            var collection = _context.Database.GetCollection<PayrollQueue>(MongoDBCollection.PayrollQueue.ToString());
            // The window is half-open, from startDate inclusive to endDate exclusive, so two
            // consecutive windows that share a boundary never both return the same entry; if
            // endDate is not after startDate, the result is empty.
            FilterDefinition<PayrollQueue> filter =  Builders<PayrollQueue>.Filter.Gte(eq => eq.CreatedOn, startDate) & Builders<PayrollQueue>.Filter.Lt(eq => eq.CreatedOn, endDate);
            return collection.Find(filter).ToList();
        }

        /// <summary>
        /// Create transfer file queue
        /// </summary>
        /// <param name="_item"></param>
        /// <returns></returns>
        public ObjectId CreateQueue(PayrollQueue _item)
        {
            try
            {
                _context.Database.GetCollection<PayrollQueue>(MongoDBCollection.PayrollQueue.ToString()).InsertOne(_item);

                // The Id is read after InsertOne, so an Id set during the insert is the one
                // returned.
                return _item.Id;
            }
            catch (Exception _ex)
            {
                throw new Exception("Insert into PayrollQueue Failed with error : " + _ex.Message, _ex);
            }
        }

        /// <summary>
        /// Replace queue
        /// </summary>
        /// <param name="_id"></param>
        /// <param name="_payrollQueue"></param>
        public void UpdateQueue(ObjectId _id, PayrollQueue _payrollQueue)
        {
            try
            {
                var collection = _context.Database.GetCollection<PayrollQueue>(MongoDBCollection.PayrollQueue.ToString());

                var filter = Builders<PayrollQueue>.Filter.Eq(eq => eq.Id, _id);
                // The ReplaceOne result is not checked, so an _id with no stored entry replaces
                // nothing and raises no error.
                collection.ReplaceOne(filter, _payrollQueue);
            }
            catch (Exception _ex)
            {
                throw new Exception("Update into PayrollQueue Failed with error : " + _ex.Message, _ex);
            }
        }
    }
}
