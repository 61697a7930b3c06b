/*
 * Saves one bank statement with two transactions to its own MongoDB database and reads it back
 * through StatementMongoDataHandler's lookups by id, id list, transaction id and month. The save
 * goes through a handler built from the URL and database name; a second handler on its own
 * MongoDBContext reads and updates, so both reach the same data. It also checks which exception
 * types the update and the transaction lookup throw when they fail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Interface;
using Dallanix.Data.Handlers;
using Dallanix.Data.Models.Mongo;
using MongoDB.Bson;
using MongoDB.Driver;
using Xunit;

namespace Dallanix.Data.Tests
{
    public class StatementMongoTests
    {
        [Fact]
        public void BankStatementsAndTheirTransactions()
        {
            string db = "t" + Guid.NewGuid().ToString("N");
            var march = new DateTime(2024, 3, 1, 0, 0, 0, DateTimeKind.Utc);
            var deposit = new MongoStatementTransaction { Id = ObjectId.GenerateNewId(), Date = march, Amount = 1500.25m, Description = "deposit" };
            var fee = new MongoStatementTransaction { Id = ObjectId.GenerateNewId(), Date = march.AddDays(3), Amount = -0.1m, Description = "fee" };
            var statement = new MongoBankStatement { CompanyId = 7, BankId = 3, StartDate = march, EndDate = march.AddDays(30) };
            statement.Transactions.AddRange(new[] { deposit, fee });
            var id = new StatementMongoDataHandler(TestServices.MongoUrl, db).SaveDocument(statement);

            var handler = new StatementMongoDataHandler(new MongoDBContext(TestServices.MongoUrl, db));
            Assert.Equal(id, handler.FindByTransaction(fee.Id).Id);
            // The transactions of the listed statements come back in the order they were added,
            // deposit before fee, with their decimal amounts intact.
            Assert.Equal(new[] { 1500.25m, -0.1m }, handler.GetProductsInDocuments(new List<ObjectId> { id }).Select(t => t.Amount));
            handler.UpdateDocument(id, Builders<MongoBankStatement>.Update.Set(s => s.Reconciled, true));
            Assert.True(handler.FindDocument(id).Reconciled);
            Assert.Single(handler.FindDocuments(new List<ObjectId> { id }));
            // Only month 3 matches; the statement starts March 1 and ends March 31.
            Assert.Single(handler.FindDocumentsInMonth(3));
            Assert.Empty(handler.FindDocumentsInMonth(4));
            // an update that changes nothing counts as a failure here
            Assert.Throws<Exception>(() => handler.UpdateDocument(id, Builders<MongoBankStatement>.Update.Set(s => s.Reconciled, true)));
            // A transaction id found in no statement throws InvalidOperationException, not the
            // plain Exception of a failed update.
            Assert.Throws<InvalidOperationException>(() => handler.FindByTransaction(ObjectId.GenerateNewId()));
        }
    }
}
