/*
 * Exercises the MongoDB-backed handlers for payroll transfer queues, company and user settings,
 * Gmail API records, company sign-up logs and search index status, each against a database no
 * other test uses. Four of the tests build one handler on a fresh context from
 * TestServices.NewMongo and check that their writes read back through the handler's lookups. The
 * handlers whose calls dispose their context get a new MongoDBContext per call on a shared
 * database name, so later handlers still see the data. The asserts also pin down what each handler
 * gives for a missing record: null from finds, false from some writes and a plain Exception from
 * others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Interface;
using Dallanix.Data.Handlers;
using Dallanix.Data.Handlers.Mongo;
using Dallanix.Data.Models;
using Dallanix.Data.Models.Mongo;
using Dallanix.Data.Models.PayrollModels;
using Dallanix.Data.MongoDocumentModels;
using MongoDB.Driver;
using Xunit;

namespace Dallanix.Data.Tests
{
    public class SettingsMongoTests
    {
        /// <summary>
        /// Builds a database name from "t" and a new Guid's 32 hex digits; tests that need several
        /// contexts on one database pass this name to each of them.
        /// </summary>
        static string NewDbName() => "t" + Guid.NewGuid().ToString("N");

        [Fact]
        public void PayrollTransferFileQueue()
        {
            var handler = new PayrollTransferFileQueueDataHandler(TestServices.NewMongo());
            // UTC kind keeps the stored and returned CreatedOn values equal, since the MongoDB
            // driver stores DateTime values as UTC.
            var day = new DateTime(2024, 5, 10, 0, 0, 0, DateTimeKind.Utc);
            var first = new PayrollQueue { CompanyId = 7, ReferenceId = "R1", FileName = "a.txt", CreatedOn = day };
            var id = handler.CreateQueue(first);
            // R2 is the only queue with status 1 and is created a day later, so the status lookup
            // and the date range below each match one queue.
            handler.CreateQueue(new PayrollQueue { CompanyId = 7, ReferenceId = "R2", Status = (PayrollQueueStatus)1, CreatedOn = day.AddDays(1) });

            first.ResponseFileName = "a.res";
            // UpdateQueue gets the whole object, which still carries FileName, so the read-back
            // shows both the old file name and the new response name.
            handler.UpdateQueue(id, first);
            Assert.Equal(("a.txt", "a.res"), (handler.Find(id).FileName, handler.Find(id).ResponseFileName));
            // Find by status returns only R2; the next lines use the overloads by one reference
            // id, by a list of reference ids and by a date range.
            Assert.Equal("R2", handler.Find((PayrollQueueStatus)1).Single().ReferenceId);
            Assert.Single(handler.Find("R1"));
            Assert.Equal(2, handler.Find(new List<string> { "R1", "R2" }).Count);
            // the end of the date range is excluded
            Assert.Equal("R1", handler.Find(day, day.AddDays(1)).Single().ReferenceId);
        }

        [Fact]
        public void CompanySettingsDefaultsRemarksAndWizardStatus()
        {
            // Every handler in this test gets its own MongoDBContext on this one database name, so
            // data written through one is read through the next.
            string db = NewDbName();
            // SetDefaultSettings disposes its context: a caller gives it a context of its own
            var saved = new SettingMongoDataHandler(new MongoDBContext(TestServices.MongoUrl, db)).SetDefaultSettings(7, "Thank you");
            // With no existing settings, the remark fills Invoice and PaymentSlip while Purchase
            // stays null.
            Assert.Equal((7L, "Thank you", "Thank you", null), (saved.CompanyId, saved.DocumentsRemark.Invoice, saved.DocumentsRemark.PaymentSlip, saved.DocumentsRemark.Purchase));

            // A fresh context again, because the handler above disposed its own.
            var handler = new SettingMongoDataHandler(new MongoDBContext(TestServices.MongoUrl, db));
            saved.UseVatExclusive = false;
            saved.UseInlineVat = true;
            // Replacing the stored settings of company 7 returns true; with UseVatExclusive set to
            // false, FindSettings then reports InclusiveVatDocument as true.
            Assert.True(handler.ReplaceSettings(7, saved));
            Assert.Equal((true, true), (handler.FindSettings(7).InclusiveVatDocument, handler.FindSettings(7).UseInlineVat));
            // Company 8 has no stored settings, so the replace reports false.
            Assert.False(handler.ReplaceSettings(8, new CompanyGlobalSetting { CompanyId = 8 }));

            // SetFreeTrialExpired returns the settings with UseInlineVat turned off and
            // InclusiveVatDocument cleared to null.
            var expired = handler.SetFreeTrialExpired(handler.FindSettings(7));
            Assert.Equal((false, null), (expired.UseInlineVat, expired.InclusiveVatDocument));

            // Existing settings keep their per-document remarks; only the missing ones take the new remark.
            var edited = handler.FindSettings(7);
            edited.DocumentsRemark.Invoice = "Pay in 30 days";
            edited.DocumentsRemark.Receipt = null;
            // Passing the stored settings as the third argument keeps their Invoice remark, fills
            // the null Receipt with the new remark and leaves Quotation at the first default.
            var kept = new SettingMongoDataHandler(new MongoDBContext(TestServices.MongoUrl, db)).SetDefaultSettings(7, "Thanks", edited);
            Assert.Equal(("Pay in 30 days", "Thanks", "Thank you"), (kept.DocumentsRemark.Invoice, kept.DocumentsRemark.Receipt, kept.DocumentsRemark.Quotation));

            var done = (SetUpWizardStatusEnum)2;
            // A second call with the same status still returns true, and company 9, which has no
            // settings yet, gets a status that FindSettings can read back.
            Assert.True(handler.UpdateSetUpWizardStatus(7, done));
            Assert.True(handler.UpdateSetUpWizardStatus(7, done));
            Assert.True(handler.UpdateSetUpWizardStatus(9, done));
            Assert.Equal(done, handler.FindSettings(9).SetUpWizardStatus);
            Assert.Equal(done, handler.FindSettings(7).SetUpWizardStatus);
        }

        [Fact]
        public void UserSettingsEachOnAContextOfItsOwn()
        {
            string db = NewDbName();
            var caller = new MongoDBContext(TestServices.MongoUrl, db);
            // Local function giving each call a handler on a new context of the same database,
            // since each handler disposes its context.
            UserSettingMongoDataHandler Handler() => new UserSettingMongoDataHandler(new MongoDBContext(TestServices.MongoUrl, db));

            Assert.True(Handler().SaveSettings(new UserSetting { CompanyId = 7, UserId = 1 }));
            // SetDefaultSettings creates settings for company 7, user 2 and returns them with
            // their Id, which the replace below targets.
            var defaults = Handler().SetDefaultSettings(7, 2);
            Assert.True(Handler().ReplaceSettings(new UserSetting { Id = defaults.Id, CompanyId = 7, UserId = 2 }));
            // A first replace inserts the settings.
            Assert.True(Handler().ReplaceSettings(new UserSetting { CompanyId = 7, UserId = 3 }));
            // The replace by Id kept the document of user 2 rather than adding one.
            Assert.Equal(defaults.Id, Handler().FindSettings(7, 2).Id);
            Assert.Null(Handler().FindSettings(7, 4));
            // the handlers disposed their own contexts; the caller's context on the same server still works
            Assert.Equal(3, caller.Database.GetCollection<UserSetting>(MongoDBCollection.UserSettingsCollection.ToString()).CountDocuments(FilterDefinition<UserSetting>.Empty));
        }

        [Fact]
        public void GmailSettings()
        {
            var handler = new GmailAPIMongoDataHandler(TestServices.NewMongo());
            Assert.True(handler.SaveSettings(new GmailAPIRecord { CompanyId = 7, Token = "t1", GoogleId = "g1" }));
            // UpdateSettings applies a driver update definition to the record of company 7,
            // leaving GoogleId as saved.
            handler.UpdateSettings(7, Builders<GmailAPIRecord>.Update.Set(r => r.Token, "t2"));
            var record = handler.Find(7);
            record.GoogleId = "g2";
            Assert.True(handler.ReplaceSettings(7, record));
            Assert.Equal(("t2", "g2"), (handler.Find(7).Token, handler.Find(7).GoogleId));
            Assert.Null(handler.Find(8));
            // Assert.Throws checks the exact type, so an update for a company with no record
            // throws Exception itself, not a subclass.
            Assert.Throws<Exception>(() => handler.UpdateSettings(8, Builders<GmailAPIRecord>.Update.Set(r => r.Token, "t3")));
        }

        [Fact]
        public void CompanySignUpLog()
        {
            var handler = new CompanyLogMongoDataHandler(TestServices.NewMongo());
            // The first write inserts the log; writing the stored value again also succeeds.
            Assert.True(handler.UpdateSignUpType(7, 2));
            Assert.True(handler.UpdateSignUpType(7, 2));
            Assert.True(handler.UpdateLetCreateDocument(7, 1));
            // Company 10 has no log before this call, and the call still returns true.
            Assert.True(handler.UpdateLetCreateDocument(10, 1));
            Assert.Equal((2, 1), (handler.FindCompanyLog(7).SignUpType, handler.FindCompanyLog(7).LetCreateDocument));

            Assert.True(handler.SaveCompanyLog(new CompanyLog { CompanyId = 8, SignUpType = 1 }));
            var log = handler.FindCompanyLog(8);
            log.SignUpType = 3;
            // UpdateCompanyLog takes the whole log read back above, with no separate company id
            // argument.
            Assert.True(handler.UpdateCompanyLog(log));
            Assert.Equal(3, handler.FindCompanyLog(8).SignUpType);
            Assert.Null(handler.FindCompanyLog(9));
        }

        [Fact]
        public void SearchIndexQueueStatus()
        {
            var handler = new ElasticIndexQueueMongoDataHandler(TestServices.NewMongo());
            // A new status for company 7 starts with its invoice and contact statuses Pending.
            handler.Create(new ElasticsearchIndexStatus(7L));
            var status = handler.FindByCompanyId(7);
            Assert.Equal(IndexStatus.Pending, status.Document.Invoice.Status);
            status.Document.Invoice.Status = IndexStatus.Success;
            handler.Update(7, status);
            // Only the invoice status was changed; the contact status sent back in the same object
            // stays Pending.
            Assert.Equal((IndexStatus.Success, IndexStatus.Pending), (handler.FindByCompanyId(7).Document.Invoice.Status, handler.FindByCompanyId(7).Contact.Status));
            Assert.Null(handler.FindByCompanyId(8));
            // Updating a company with no stored status throws a plain Exception.
            Assert.Throws<Exception>(() => handler.Update(8, status));
        }
    }
}
