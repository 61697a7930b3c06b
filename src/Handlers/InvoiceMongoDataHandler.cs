/*
 * Reads and writes three kinds of stored documents in MongoDB: MongoDocument, InformalDocument and
 * TaxDocument. Each kind lives in its own collection, named by the matching MongoDBCollection
 * value. Every method fetches its collection from the shared context on each call and builds a
 * filter by Id, by a list of Ids, or by the month of PublishedOn. It runs that filter straight
 * away, except for the two cursor methods, which return the query without running it. Inserts and
 * updates wrap any driver error in a plain Exception whose message carries the inner message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Core.Interface;
using Dallanix.Data.Models.Mongo;
using MongoDB.Bson;
using MongoDB.Driver;

namespace Dallanix.Data.Handlers
{
    public class InvoiceMongoDataHandler
    {
        /// <summary>
        /// Set once by the constructor and used by every method.
        /// </summary>
        private IMongoDBContext _context;

        /// <summary>
        /// Disposes the injected context, so this handler cannot be used after this call.
        /// </summary>
        public void Dispose()
        {
            _context.Dispose();
        }

        public InvoiceMongoDataHandler(IMongoDBContext db)
        {
            _context = db;
        }

        public IMongoDBContext Context()
        {
            return _context;
        }

        /// <summary>
        /// Returns the document with this Id, or null when none matches. SingleOrDefault would
        /// throw if more than one matched, which a filter on the unique Id cannot produce.
        /// </summary>
        public MongoDocument FindDocument(ObjectId _id)
        {
            IMongoCollection<MongoDocument> _collection =
                _context.Database.GetCollection<MongoDocument>(MongoDBCollection.Document.ToString());

            FilterDefinition<MongoDocument> _filter = Builders<MongoDocument>.Filter.Eq(eq => eq.Id, _id);

            return _collection.Find(_filter).SingleOrDefault();
        }

        /// <summary>
        /// Inserts the item and returns the Id the item holds after the insert. The SaveDocument
        /// overloads choose their collection by the argument's type.
        /// </summary>
        public ObjectId SaveDocument(MongoDocument _item)
        {
            try
            {
                _context.Database.GetCollection<MongoDocument>(MongoDBCollection.Document.ToString())
                    .InsertOne(_item);
                return _item.Id;
            }
            catch (Exception ex)
            {
                throw new Exception("Insert into Mongo Failed with error : " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Applies the given update to the document with this Id. Success means exactly one
        /// document matched, not that one changed, so a document whose values are already equal
        /// still passes, while an unknown Id throws.
        /// </summary>
        public void UpdateDocument(ObjectId _id, UpdateDefinition<MongoDocument> _updateStatement)
        {
            try
            {
                IMongoCollection<MongoDocument> _collection =
                    _context.Database.GetCollection<MongoDocument>(MongoDBCollection.Document.ToString());

                FilterDefinition<MongoDocument> _filter = Builders<MongoDocument>.Filter.Eq(eq => eq.Id, _id);

                UpdateResult _result = _collection.UpdateOne(_filter, _updateStatement);
                if (_result.MatchedCount == 1) return;
                // The catch below catches this and wraps it again, so callers see the outer
                // message with this exception as its inner exception.
                throw new Exception("Insert into Mongo Failed with error");
            }
            catch (Exception ex)
            {
                throw new Exception("Insert into Mongo Failed with error:" + ex.Message, ex);
            }
        }

        /// <summary>
        /// Returns the documents whose _id is in the list, not necessarily in the list's order. Ids
        /// that match nothing are skipped, and an empty list gives an empty result.
        /// </summary>
        public List<MongoDocument> FindDocuments(List<ObjectId> DocumentIds)
        {
            IMongoCollection<MongoDocument> _collection =
                _context.Database.GetCollection<MongoDocument>(MongoDBCollection.Document.ToString());

            FilterDefinition<MongoDocument> _filter = Builders<MongoDocument>.Filter.In("_id",
                new BsonArray(DocumentIds));

            return _collection.Find(_filter).ToList();
        }

        /// <summary>
        /// Builds the same _id-in-list query as FindDocuments but does not run it, so the caller
        /// can add sort, limit or projection first.
        /// </summary>
        public IFindFluent<MongoDocument, MongoDocument> GetCursor(List<ObjectId> DocumentIds)
        {
            IMongoCollection<MongoDocument> _collection =
                _context.Database.GetCollection<MongoDocument>(MongoDBCollection.Document.ToString());

            FilterDefinition<MongoDocument> _filter = Builders<MongoDocument>.Filter.In("_id",
                new BsonArray(DocumentIds));

            return _collection.Find(_filter);
        }

        /// <summary>
        /// Runs GetCursor and concatenates the ProductItems of all found documents into one list,
        /// keeping duplicates; two documents with 2 and 3 items give 5. A null ProductItems makes
        /// AddRange throw ArgumentNullException.
        /// </summary>
        public List<ProductItem> GetProductsInDocuments(List<ObjectId> DocumentIds)
        {
            var _cursor = GetCursor(DocumentIds).ToList();

            var ProductTempList = _cursor.Select(ob => ob.ProductItems);
            List<ProductItem> _ProductList = new List<ProductItem>();
            foreach (List<ProductItem> _Productitemlist in ProductTempList)
                _ProductList.AddRange(_Productitemlist);
            return _ProductList;
        }

        /// <summary>
        /// Compares only the month number of PublishedOn, so 3 matches March documents of every
        /// year. A value outside 1 to 12 matches nothing.
        /// </summary>
        public List<MongoDocument> FindDocumentsInMonth(int month)
        {
            IMongoCollection<MongoDocument> _collection =
                _context.Database.GetCollection<MongoDocument>(MongoDBCollection.Document.ToString());

            FilterDefinition<MongoDocument> _filter =
                Builders<MongoDocument>.Filter.Where(dc => dc.PublishedOn.Month == month);

            return _collection.Find(_filter).ToList();
        }

        #region InformalDocument Mongodata

        /// <summary>
        /// Same lookup as FindDocument, but FirstOrDefault does not throw if several documents
        /// match; returns null when none does.
        /// </summary>
        public InformalDocument FindInformalDocument(ObjectId _id)
        {
            IMongoCollection<InformalDocument> _collection =
                _context.Database.GetCollection<InformalDocument>(MongoDBCollection.InformalDocument.ToString());

            FilterDefinition<InformalDocument> _filter = Builders<InformalDocument>.Filter.Eq(eq => eq.Id, _id);

            return _collection.Find(_filter).FirstOrDefault();
        }

        /// <summary>
        /// InformalDocument overload, with the same insert, returned Id and error wrapping.
        /// </summary>
        public ObjectId SaveDocument(InformalDocument _item)
        {
            try
            {
                _context.Database.GetCollection<InformalDocument>(MongoDBCollection.InformalDocument.ToString())
                    .InsertOne(_item);
                return _item.Id;
            }
            catch (Exception ex)
            {
                throw new Exception("Insert into Mongo Failed with error : " + ex.Message, ex);
            }
        }

        public List<InformalDocument> FindInformalDocuments(List<ObjectId> DocumentIds)
        {
            IMongoCollection<InformalDocument> _collection =
                _context.Database.GetCollection<InformalDocument>(MongoDBCollection.InformalDocument.ToString());

            FilterDefinition<InformalDocument> _filter = Builders<InformalDocument>.Filter.In("_id",
                new BsonArray(DocumentIds));

            return _collection.Find(_filter).ToList();
        }

        /// <summary>
        /// The unexecuted query behind GetItemInDocuments.
        /// </summary>
        public IFindFluent<InformalDocument, InformalDocument> GetInformalCursor(List<ObjectId> DocumentIds)
        {
            IMongoCollection<InformalDocument> _collection =
                _context.Database.GetCollection<InformalDocument>(MongoDBCollection.InformalDocument.ToString());

            FilterDefinition<InformalDocument> _filter = Builders<InformalDocument>.Filter.In("_id",
                new BsonArray(DocumentIds));

            return _collection.Find(_filter);
        }

        /// <summary>
        /// Flattens the Items lists of the found informal documents, as GetProductsInDocuments does
        /// for ProductItems. A null Items list makes AddRange throw.
        /// </summary>
        public List<ExpenseItem> GetItemInDocuments(List<ObjectId> DocumentIds)
        {
            var _cursor = GetInformalCursor(DocumentIds).ToList();

            var itemLists = _cursor.Select(ob => ob.Items);
            List<ExpenseItem> _itemList = new List<ExpenseItem>();
            foreach (List<ExpenseItem> _documentItems in itemLists)
                _itemList.AddRange(_documentItems);
            return _itemList;
        }

        /// <summary>
        /// Same month-only match as FindDocumentsInMonth.
        /// </summary>
        public List<InformalDocument> FindInformalDocumentsInMonth(int month)
        {
            IMongoCollection<InformalDocument> _collection =
                _context.Database.GetCollection<InformalDocument>(MongoDBCollection.InformalDocument.ToString());

            FilterDefinition<InformalDocument> _filter =
                Builders<InformalDocument>.Filter.Where(dc => dc.PublishedOn.Month == month);

            return _collection.Find(_filter).ToList();
        }

        #endregion InformalDocument Mongodata

        #region TaxDocument Mongodata

        /// <summary>
        /// Returns the tax document with this Id, or null, using FirstOrDefault.
        /// </summary>
        public TaxDocument FindTaxDocument(ObjectId _id)
        {
            IMongoCollection<TaxDocument> _collection =
                _context.Database.GetCollection<TaxDocument>(MongoDBCollection.TaxDocument.ToString());

            FilterDefinition<TaxDocument> _filter = Builders<TaxDocument>.Filter.Eq(eq => eq.Id, _id);

            return _collection.Find(_filter).FirstOrDefault();
        }

        public ObjectId SaveDocument(TaxDocument _item)
        {
            try
            {
                _context.Database.GetCollection<TaxDocument>(MongoDBCollection.TaxDocument.ToString()).InsertOne(_item);
                return _item.Id;
            }
            catch (Exception ex)
            {
                throw new Exception("Insert into Mongo Failed with error : " + ex.Message, ex);
            }
        }

        public List<TaxDocument> FindTaxDocuments(List<ObjectId> DocumentIds)
        {
            IMongoCollection<TaxDocument> _collection =
                _context.Database.GetCollection<TaxDocument>(MongoDBCollection.TaxDocument.ToString());

            FilterDefinition<TaxDocument> _filter = Builders<TaxDocument>.Filter.In("_id",
                new BsonArray(DocumentIds));

            return _collection.Find(_filter).ToList();
        }

        /// <summary>
        /// Matches any year, as the other month queries do.
        /// </summary>
        public List<TaxDocument> FindTaxDocumentInMonth(int month)
        {
            IMongoCollection<TaxDocument> _collection =
                _context.Database.GetCollection<TaxDocument>(MongoDBCollection.TaxDocument.ToString());

            FilterDefinition<TaxDocument> _filter =
                Builders<TaxDocument>.Filter.Where(dc => dc.PublishedOn.Month == month);

            return _collection.Find(_filter).ToList();
        }

        #endregion TaxDocument Mongodata
    }
}
