/*
 * Drives UserLogMongoHandler through referral conversions, subscriptions, premium upgrades,
 * FreshChat restore ids, tutorials and payment attachments stored in GridFS. The first test writes
 * through a new handler per call on one database name, then reads everything back through a
 * handler on a separate MongoDBContext, including the file bytes straight from the
 * PaymentAttachments bucket. The second test keeps one handler on a fresh database and covers
 * saving, updating, replacing and finding user logs, and how referral entries change when some or
 * all of them are premium.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core.Interface;
using Dallanix.Data.Handlers;
using Dallanix.Data.Models.Mongo;
using MongoDB.Driver;
using MongoDB.Driver.GridFS;
using Xunit;

namespace Dallanix.Data.Tests
{
    public class UserLogMongoTests
    {
        [Fact]
        public void ReferralsSubscriptionsTutorialsAndPaymentSlips()
        {
            string db = "t" + Guid.NewGuid().ToString("N");
            // most writes dispose the handler's context: each call gets a handler of its own
            UserLogMongoHandler Handler() => new UserLogMongoHandler(TestServices.MongoUrl, db);

            // User 1 gets a conversion entry recording REF1 as the referral it registered by.
            Handler().SaveReferralConversion("REF1", 1);
            Handler().UpdateReferralConversion(1, 2);
            // Each referred user id is appended, so ReferTo reads 2,3.
            Handler().UpdateReferralConversion(1, 3);
            Assert.True(Handler().AddSubscriptionByUserId(5, 1));
            // The first argument is the subscriber: users 5 and 6 end up in user 1's
            // AddSubscriptionBy as 5,6.
            Assert.True(Handler().AddSubscriptionByUserId(6, 1));
            Assert.True(Handler().UpgradePremiumReferralConversion(1));
            Handler().SetFreshChatRestoreId(1, "r-1");
            // User 9 has no log, yet the upgrade returns true and leaves a premium entry for it.
            Assert.True(Handler().UpgradePremiumReferralConversion(9));

            string slip = Path.Combine(TestServices.Folder, "slip.png");
            // 300000 bytes is more than one 255 KiB (261120-byte) chunk, so the file spans two
            // chunks.
            byte[] bytes = Enumerable.Range(0, 300000).Select(i => (byte)i).ToArray();
            File.WriteAllBytes(slip, bytes);
            Handler().SavePaymentAttachment(slip, "payment/slip.png", 1);
            // A user with no document is refused before the file is stored.
            Assert.Throws<Exception>(() => Handler().SavePaymentAttachment(slip, "payment/lost.png", 4));

            var reader = new UserLogMongoHandler(new MongoDBContext(TestServices.MongoUrl, db));
            var user = reader.FindUser(1);
            var conversion = user.MongoReferralConversion.Single();
            // AdvanceFreshChatRestoreId holds the id that SetFreshChatRestoreId stored.
            Assert.Equal(("2,3", "REF1", "5,6", true, "r-1"), (conversion.ReferTo, conversion.RegisteredByReferral, conversion.AddSubscriptionBy, conversion.isPremium, user.AdvanceFreshChatRestoreId));
            // CheckAddSubscriptionByUserId splits the stored 5,6 into its ids.
            Assert.Equal(new[] { "5", "6" }, reader.CheckAddSubscriptionByUserId(1));
            Assert.True(reader.FindUser(9).MongoReferralConversion.Single().isPremium);
            // Users 1 and 9, created only through the calls above, each have one tutorial named
            // Home.
            Assert.Equal(new[] { "Home", "Home" }, reader.GetTutorialsOfUsers(new List<long> { 1, 9 }).Select(t => t.Name));

            var attachment = user.PaymentAttachment.Single();
            // The attachment keeps only the last path part as its file name and records the byte
            // count and the chunk size.
            Assert.Equal(("slip.png", bytes.Length, 255 * 1024), (attachment.FileName, attachment.Length, attachment.ChunkSize));
            var bucket = new GridFSBucket(reader.Context().Database, new GridFSBucketOptions { BucketName = "PaymentAttachments" });
            // There is only one file because the refused upload for user 4 stored nothing.
            Assert.Single(bucket.Find(FilterDefinition<GridFSFileInfo>.Empty).ToList());
            Assert.Equal(bytes, bucket.DownloadAsBytes(attachment.DocId));
            Assert.Equal("Image", bucket.Find(Builders<GridFSFileInfo>.Filter.Eq(f => f.Id, attachment.DocId)).Single().Metadata["ContentType"].AsString);

            // Every entry premium: a subscription gets a new entry, the others stay.
            Assert.True(Handler().AddSubscriptionByUserId(7, 9));
            Assert.Equal(new[] { (true, ""), (false, "7") }, reader.FindUser(9).MongoReferralConversion.Select(c => (c.isPremium, c.AddSubscriptionBy)));
        }

        [Fact]
        public void UserLogsFindUpdateReplace()
        {
            var handler = new UserLogMongoHandler(TestServices.NewMongo());
            handler.SaveUser(new UserLog { UserId = 1, Tutorials = new List<TutorialItem> { new TutorialItem { Name = "Home" } } });
            handler.SaveUser(new UserLog { UserId = 2, Tutorials = new List<TutorialItem>() });
            handler.UpdateUser(1, Builders<UserLog>.Update.Set(u => u.IsSeenUpgradeModal, true));
            var user = handler.FindUser(2);
            user.FreshChatRestoreId = "f-2";
            handler.ReplaceUser(2, user);

            // FindUsers skips id 3, which has no log; the sort keeps the assert from relying on
            // the returned order.
            Assert.Equal(new[] { 1L, 2L }, handler.FindUsers(new List<long> { 1, 2, 3 }).Select(u => u.UserId).OrderBy(u => u));
            Assert.True(handler.FindUser(1).IsSeenUpgradeModal);
            Assert.Equal("f-2", handler.GetCursor(new List<long> { 2 }).Single().FreshChatRestoreId);
            // A user with no conversion entries gives an empty array.
            Assert.Equal(new string[0], handler.CheckAddSubscriptionByUserId(2));
            // Unlike the upgrade, adding a subscriber to a user with no log returns false.
            Assert.False(handler.AddSubscriptionByUserId(5, 3));
            // UpdateUser on a missing user throws a plain Exception.
            Assert.Throws<Exception>(() => handler.UpdateUser(3, Builders<UserLog>.Update.Set(u => u.IsSeenUpgradeModal, true)));

            // No conversion list yet: premium is recorded and reported.
            Assert.True(handler.UpgradePremiumReferralConversion(2));
            Assert.True(handler.FindUser(2).MongoReferralConversion.Single().isPremium);
            // An entry with no subscriber list takes the first id; the other entries stay.
            handler.SaveUser(new UserLog { UserId = 4, MongoReferralConversion = new List<MongoReferralConversion> {
                new MongoReferralConversion { isPremium = true, ReferTo = "8" }, new MongoReferralConversion { RegisteredByReferral = "R" } } });
            Assert.True(handler.AddSubscriptionByUserId(5, 4));
            // The premium entry stays as saved with ReferTo 8, and the other entry, which had no
            // subscriber list, now holds 5.
            Assert.Equal(new[] { (true, "8", (string)null), (false, null, "5") }, handler.FindUser(4).MongoReferralConversion.Select(c => (c.isPremium, c.ReferTo, c.AddSubscriptionBy)));
        }
    }
}
