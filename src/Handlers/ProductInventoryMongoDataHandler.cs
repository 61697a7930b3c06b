/*
 * Looks up one product inventory record by ObjectId in the ProductInventory collection through an
 * IGLMongoDBContext, which Dispose disposes.
 */
using Core.Interface;
using Dallanix.Data.Exceptions;
using Dallanix.Data.Models;
using Dallanix.Data.Models.Mongo;
using MongoDB.Bson;
using MongoDB.Driver;
using System.Linq;

namespace Dallanix.Data.Handlers
{
    public class ProductInventoryMongoDataHandler
    {
        private IGLMongoDBContext _context;

        public void Dispose()
        {
            _context.Dispose();
        }

        public ProductInventoryMongoDataHandler(IGLMongoDBContext db)
        {
            _context = db;
        }

        public IGLMongoDBContext Context()
        {
            return _context;
        }

        public MongoProductInventory FindDocument(ObjectId _id)
        {

            var collection = _context.Database.GetCollection<MongoProductInventory>(MongoDBCollection.ProductInventory.ToString());

            var filter = Builders<MongoProductInventory>.Filter.Eq(eq => eq.Id, _id);
           
            // Returns null when no record has this _id; since _id values are unique within a
            // collection, the multiple-match case of SingleOrDefault cannot occur here.
            return collection.Find(filter).SingleOrDefault();

        }



    }
}
