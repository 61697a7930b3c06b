/*
 * Round-trips sales, informal and tax documents through InvoiceMongoDataHandler on a new Mongo
 * store per test. Each test saves a document, builds a new version of it with GetUpdateModel and
 * saves that as a second document. It then checks that the lookups by id, by id list and by month
 * return both, with decimals and text kept as saved. The month counts assume the store holds only
 * this test's documents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dallanix.Data.Extensions;
using Dallanix.Data.Handlers;
using Dallanix.Data.Models.Mongo;
using MongoDB.Bson;
using MongoDB.Driver;
using Xunit;

namespace Dallanix.Data.Tests
{
    public class InvoiceMongoTests
    {
        /// <summary>
        /// Kind is Utc so that the date the driver stores comes back as the same instant and stays
        /// in March.
        /// </summary>
        static readonly DateTime March = new DateTime(2024, 3, 15, 0, 0, 0, DateTimeKind.Utc);

        [Fact]
        public void SalesDocumentsSaveFindNoteAndVersion()
        {
            var handler = new InvoiceMongoDataHandler(TestServices.NewMongo());
            var id = handler.SaveDocument(new MongoDocument
            {
                DocumentSerial = "IV-1", PublishedOn = March, ContactName = "ACME", Total = 107.01m,
                ProductItems = new List<ProductItem> { new ProductItem { Name = "Pen", Quantity = 2, PricePerUnit = 50.005m } }
            });
            handler.SaveInternalNotesToMongo(id.ToString(), "call first");

            // The copy has an empty Id, so SaveDocument inserts it as a second document rather
            // than overwriting the first.
            var version = MongoDocument.GetUpdateModel(id.ToString(), handler);
            Assert.Equal(ObjectId.Empty, version.Id);
            var id2 = handler.SaveDocument(version);
            Assert.NotEqual(id, id2);

            var ids = new List<ObjectId> { id, id2 };
            var both = handler.FindDocuments(ids);
            // The copy carries the note saved on the first document, and decimals such as 107.01
            // and 50.005 come back exact.
            Assert.All(both, d => Assert.Equal(("ACME", 107.01m, "call first"), (d.ContactName, d.Total, d.InternalNotes)));
            Assert.Equal(new[] { 50.005m, 50.005m }, handler.GetProductsInDocuments(ids).Select(p => p.PricePerUnit));
            Assert.Equal(2, handler.GetCursor(ids).ToList().Count);
            Assert.Equal(2, handler.FindDocumentsInMonth(3).Count);
            Assert.Empty(handler.FindDocumentsInMonth(4));
            Assert.Null(handler.FindDocument(ObjectId.GenerateNewId()));
            // An unknown id makes the note save throw System.Exception itself; Assert.Throws does
            // not accept a subtype.
            Assert.Throws<Exception>(() => handler.SaveInternalNotesToMongo(ObjectId.GenerateNewId().ToString(), "x"));
        }

        [Fact]
        public void InformalAndTaxDocuments()
        {
            var handler = new InvoiceMongoDataHandler(TestServices.NewMongo());
            var id = handler.SaveDocument(new InformalDocument
            {
                DocumentSerial = "EX-1", PublishedOn = March, Total = 20.5m,
                Items = new List<ExpenseItem> { new ExpenseItem { Description = "Taxi", PricePerUnit = "20.5", Quantity = "1" } }
            });
            // The informal version records the id of its source in LastVersionId.
            var version = InformalDocument.GetUpdateModel(id.ToString(), handler);
            Assert.Equal(id.ToString(), version.LastVersionId);
            var id2 = handler.SaveDocument(version);

            var ids = new List<ObjectId> { id, id2 };
            Assert.Equal(id.ToString(), handler.FindInformalDocument(id2).LastVersionId);
            Assert.Equal(2, handler.FindInformalDocuments(ids).Count);
            Assert.Equal(new[] { "Taxi", "Taxi" }, handler.GetItemInDocuments(ids).Select(i => i.Description));
            Assert.Equal(2, handler.FindInformalDocumentsInMonth(3).Count);

            var taxId = handler.SaveDocument(new TaxDocument
            {
                DocumentSerial = "WT-1", PublishedOn = March, TotalTaxWithheld = 30.03m,
                WithholdingTaxItems = new List<WithholdingTaxItem> { new WithholdingTaxItem { Description = "Fee", TaxAmount = 30.03m } }
            });
            Assert.Equal("Fee", handler.FindTaxDocument(taxId).WithholdingTaxItems.Single().Description);
            Assert.Single(handler.FindTaxDocuments(new List<ObjectId> { taxId }));
            Assert.Equal("WT-1", handler.FindTaxDocumentInMonth(3).Single().DocumentSerial);
            // February holds none, so the March document is excluded by the month lookup.
            Assert.Empty(handler.FindTaxDocumentInMonth(2));
        }
    }
}
