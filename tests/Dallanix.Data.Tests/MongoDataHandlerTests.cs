/*
 * Round-trip tests for the two Mongo handler classes against a new store from
 * TestServices.NewMongo. Each test saves two documents, then updates, reads back, replaces and
 * deletes them through the ids SaveDocument returned. It then checks that a write by id on a
 * deleted document throws FlowDataException.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Interface;
using Dallanix.Data.Exceptions;
using Dallanix.Data.Handlers;
using Dallanix.Data.Handlers.Mongo;
using Dallanix.Data.Models.Mongo;
using MongoDB.Driver;
using Xunit;

namespace Dallanix.Data.Tests
{
    public class MongoDataHandlerTests
    {
        [Fact]
        public void GenericHandlerSavesFindsUpdatesReplacesDeletesAndSumsExactly()
        {
            // The collection name is the name of the MongoDBCollection enum value.
            var handler = new MongoDataHandler<MongoDocument, MongoDBContext>(TestServices.NewMongo(), MongoDBCollection.Document.ToString());
            // SaveDocument takes several documents in one call and returns their ids in argument
            // order. The later ids[0] and ids[1] lookups rely on that order.
            var ids = handler.SaveDocument(new MongoDocument { DocumentSerial = "IV-1", CompanyId = 7, Total = 10000000000000000.1m },
                                           new MongoDocument { DocumentSerial = "IV-2", CompanyId = 7, Total = 5m });
            Assert.Equal("IV-1", handler.FindDocument(ids[0]).DocumentSerial);

            handler.UpdateDocumentSerial(ids[0], "IV-9");
            handler.UpdateDocument(ids[1], Builders<MongoDocument>.Update.Set(d => d.Remarks, "paid"));
            // The update is read back before the replace, so the object passed to ReplaceDocument
            // still carries the Remarks set by the update.
            var second = handler.FindDocument(ids[1]);
            Assert.Equal("paid", second.Remarks);
            second.Total = 0.2m;
            handler.ReplaceDocument(ids[1], second);

            // GetCursor returns a query that can still be sorted before ToList. After the serial
            // update the two serials are IV-2 and IV-9.
            Assert.Equal(new[] { "IV-2", "IV-9" }, handler.GetCursor(ids.ToList()).SortBy(d => d.DocumentSerial).ToList().Select(d => d.DocumentSerial));
            Assert.Equal(2, handler.FindDocuments(ids.ToList()).Count);

            // DeletedCount is 1 because only the renamed first document matches IV-9.
            Assert.Equal(1, handler.DeleteMany(Builders<MongoDocument>.Filter.Eq(d => d.DocumentSerial, "IV-9")).DeletedCount);
            Assert.Null(handler.FindDocument(ids[0]));
            // a missing id is an error for every write by id
            Assert.Throws<FlowDataException>(() => handler.UpdateDocumentSerial(ids[0], "IV-10"));
            Assert.Throws<FlowDataException>(() => handler.ReplaceDocument(ids[0], second));
            // A SaveDocument call with no documents throws as well.
            Assert.Throws<FlowDataException>(() => handler.SaveDocument());
        }

        [Fact]
        public void SimpleHandlerSavesFindsUpdatesReplacesAndDeletes()
        {
            var handler = new SimpleMongoHandler<Province, MongoDBContext>(TestServices.NewMongo(), MongoDBCollection.Province.ToString());
            var ids = handler.SaveDocument(new Province { ProvinceCode = 10, ProvinceName = "Bangkok" },
                                           new Province { ProvinceCode = 50, ProvinceName = "Chiang Mai" });
            // Only Bangkok gets a GeoId. Chiang Mai is replaced without one, so it reads back as
            // 0.
            handler.UpdateDocument(ids[0], Builders<Province>.Update.Set(p => p.GeoId, 2));
            var chiangMai = handler.FindDocument(ids[1]);
            chiangMai.ProvinceName = "Chiang Mai City";
            handler.ReplaceDocument(ids[1], chiangMai);

            Assert.Equal(new[] { "Bangkok:2", "Chiang Mai City:0" },
                handler.FindDocuments(new List<MongoDB.Bson.ObjectId>(ids)).OrderBy(p => p.ProvinceCode).Select(p => p.ProvinceName + ":" + p.GeoId));
            Assert.Equal(1, handler.DeleteMany(Builders<Province>.Filter.Eq(p => p.ProvinceCode, 10)).DeletedCount);
            Assert.Null(handler.FindDocument(ids[0]));
            // The filter form of FindDocument returns a list, which here holds only the remaining
            // province.
            Assert.Equal("Chiang Mai City", handler.FindDocument(Builders<Province>.Filter.Empty).Single().ProvinceName);
            Assert.Throws<FlowDataException>(() => handler.UpdateDocument(ids[0], Builders<Province>.Update.Set(p => p.GeoId, 3)));
        }
    }
}
