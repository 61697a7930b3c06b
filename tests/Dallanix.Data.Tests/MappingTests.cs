using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Linq;
using Core.Interface;
using Dallanix.Data.Handlers;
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
        public void DefaultValuesReachTheColumnAnnotations()
        {
            using (var db = TestServices.NewDatabase())
            {
                var invoice = ((IObjectContextAdapter)db).ObjectContext.MetadataWorkspace
                    .GetItems<EntityType>(DataSpace.SSpace).Single(t => t.Name == "Invoice");
                System.Func<string, string, string> annotation = (column, name) => invoice.Properties[column].MetadataProperties
                    .Where(p => p.Name.EndsWith(":" + name)).Select(p => p.Value.ToString()).SingleOrDefault();

                Assert.Equal("CURRENT_TIMESTAMP", annotation("CreatedOn", "SqlDefaultValue"));
                Assert.Equal("0", annotation("Published", "SqlDefaultValue"));
                Assert.Equal("0", annotation("Value", "SqlDefaultValue"));
                Assert.Equal("1", annotation("PartialPaymentMethod", "SqlDefaultValue"));
                Assert.Equal("Cash", annotation("PartialPaymentMethod", "DefaultValue"));
                Assert.Null(annotation("Name", "SqlDefaultValue"));
            }
        }
    }
}
