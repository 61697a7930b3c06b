/*
 * Checks how values map between models and storage: informal-document item numbers written to
 * Mongo in mixed BSON types, DisplayFormat on date properties across the data assembly, the
 * serialized DocumentSource column, and an audit row saved through AuditLogContext to its own file
 * database.
 */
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
            // The items are written raw, without the model's serializer, as a double, an int32, a
            // string, an int64, a null and a boolean.
            raw.InsertOne(new BsonDocument { { "_id", id }, { "Items", new BsonArray {
                new BsonDocument { { "Description", "a" }, { "PricePerUnit", 1234.5 }, { "Quantity", 2 } },
                new BsonDocument { { "Description", "b" }, { "PricePerUnit", "12.00" }, { "Quantity", 3000000000L } },
                new BsonDocument { { "Description", "c" }, { "PricePerUnit", BsonNull.Value }, { "Quantity", true } } } } });
            var handler = new InvoiceMongoDataHandler(mongo);

            var doc = handler.FindInformalDocument(id);

            // Numbers read back as text with group separators, strings are kept as written, and
            // the null and the boolean read back as null.
            Assert.Equal(new[] { "1,234.5", "2", "12.00", "3,000,000,000", null, null },
                doc.Items.SelectMany(i => new[] { i.PricePerUnit, i.Quantity }));
            // A new Id makes SaveDocument insert a copy, which raw can then read separately from
            // the source.
            doc.Id = ObjectId.GenerateNewId();
            handler.SaveDocument(doc);
            var saved = raw.Find(new BsonDocument("_id", doc.Id)).Single()["Items"][0];
            // The values are written back as strings, in the text they were read as.
            Assert.Equal((BsonValue)"1,234.5", saved["PricePerUnit"]);
            Assert.Equal((BsonValue)"2", saved["Quantity"]);
        }

        [Fact]
        public void DatesDisplayDayMonthYear()
        {
            var date = new DateTime(2024, 3, 5, 10, 45, 0);
            // Collects every DateTime or DateTime? property in the data assembly that has
            // DisplayFormat, formatting 5 March 2024 10:45 in the invariant culture.
            var formats = typeof(InvoicingEntities).Assembly.GetTypes().SelectMany(t => t.GetProperties())
                .Where(p => p.PropertyType == typeof(DateTime) || p.PropertyType == typeof(DateTime?))
                .SelectMany(p => p.GetCustomAttributes(typeof(System.ComponentModel.DataAnnotations.DisplayFormatAttribute), false)
                    .Select(a => (p.DeclaringType.Name + "." + p.Name, string.Format(System.Globalization.CultureInfo.InvariantCulture, ((System.ComponentModel.DataAnnotations.DisplayFormatAttribute)a).DataFormatString, date))))
                .ToList();
            // Guards against an empty list, which would let the check below pass without checking
            // anything.
            Assert.Contains(formats, f => f.Item1 == "BaseMongoDocument.PublishedOn");
            Assert.All(formats, f => Assert.Equal((f.Item1, "05/03/2024"), f));
        }

        [Fact]
        public void DocumentSourceIsStoredAsJsonAndReadBack()
        {
            var source = new DocumentSource { Reference = "R-1", CreditDays = 30 };
            var copy = new DocumentSource();
            // Entity Framework writes and reads the Source column through Serialized.
            typeof(DocumentSource).GetProperty("Serialized").SetValue(copy, source.Serialized);
            Assert.Equal(("R-1", 30), (copy.Reference, copy.CreditDays));
        }

        [Fact]
        public void AuditLogContextSavesAndReadsAnAuditRow()
        {
            // Each run gets a new file under TestServices.Folder, with foreign keys enforced.
            string cs = "Data Source=" + Path.Combine(TestServices.Folder, Guid.NewGuid().ToString("N") + ".db") + ";Foreign Keys=True";
            SqlServerStandIn.CreateDatabase(cs);
            using (var audit = new AuditLogContext(cs))
            {
                // VatRate and VATRate are separate properties with different values, so the
                // read-back shows that each keeps its own.
                audit.AuditLog.Add(new AuditLog { Guid = "a1", SourceDocument = new SourceDocument { DocumentId = "IV000001", VatRate = 7, VATRate = 10, Value = 107.25m } });
                audit.SaveChanges();
            }
            // A second context reads from the file rather than from the first context's tracked
            // entity.
            using (var audit = new AuditLogContext(cs))
            {
                var source = audit.AuditLog.Single(a => a.Guid == "a1").SourceDocument;
                Assert.Equal(("IV000001", 7, 10, 107.25m), (source.DocumentId, source.VatRate, source.VATRate, source.Value));
            }
        }
    }
}
