using System;
using System.IO;
using System.Linq;
using Core.Interface;
using Dallanix.Data.Handlers;
using Dallanix.Data.Models;
using Dallanix.Data.Models.Mongo;
using MongoDB.Bson;
using MongoDB.Driver;
using Xunit;

namespace Dallanix.Data.Tests
{
    public class MappingTests
    {
        [Fact]
        public void InformalDocumentItemsReadNumbersAsTextAndWriteText()
        {
            var mongo = TestServices.NewMongo();
            var raw = mongo.Database.GetCollection<BsonDocument>(MongoDBCollection.InformalDocument.ToString());
            var id = ObjectId.GenerateNewId();
            raw.InsertOne(new BsonDocument { { "_id", id }, { "Items", new BsonArray {
                new BsonDocument { { "Description", "a" }, { "PricePerUnit", 1234.5 }, { "Quantity", 2 } },
                new BsonDocument { { "Description", "b" }, { "PricePerUnit", "12.00" }, { "Quantity", 3000000000L } },
                new BsonDocument { { "Description", "c" }, { "PricePerUnit", BsonNull.Value }, { "Quantity", true } } } } });
            var handler = new InvoiceMongoDataHandler(mongo);

            var doc = handler.FindInformalDocument(id);

            Assert.Equal(new[] { "1,234.5", "2", "12.00", "3,000,000,000", null, null },
                doc.Items.SelectMany(i => new[] { i.PricePerUnit, i.Quantity }));
            doc.Id = ObjectId.GenerateNewId();
            handler.SaveDocument(doc);
            var saved = raw.Find(new BsonDocument("_id", doc.Id)).Single()["Items"][0];
            Assert.Equal((BsonValue)"1,234.5", saved["PricePerUnit"]);
            Assert.Equal((BsonValue)"2", saved["Quantity"]);
        }

        [Fact]
        public void AuditLogContextSavesAndReadsAnAuditRow()
        {
            string cs = "Data Source=" + Path.Combine(TestServices.Folder, Guid.NewGuid().ToString("N") + ".db") + ";Foreign Keys=True";
            SqlServerStandIn.CreateDatabase(cs);
            using (var audit = new AuditLogContext(cs))
            {
                audit.AuditLog.Add(new AuditLog { Guid = "a1", SourceDocument = new SourceDocument { DocumentId = "IV000001", VatRate = 7, VATRate = 10, Value = 107.25m } });
                audit.SaveChanges();
            }
            using (var audit = new AuditLogContext(cs))
            {
                var source = audit.AuditLog.Single(a => a.Guid == "a1").SourceDocument;
                Assert.Equal(("IV000001", 7, 10, 107.25m), (source.DocumentId, source.VatRate, source.VATRate, source.Value));
            }
        }
    }
}
