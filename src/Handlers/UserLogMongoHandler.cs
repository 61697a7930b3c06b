/*
 * Stores one UserLog document per user id in a MongoDB collection, holding referral, subscription,
 * chat and payment-attachment data. FindUser, SaveUser, UpdateUser and ReplaceUser are the basic
 * operations. The other write methods read the document with FindUser, change a list or field in
 * memory, and write it back whole with an Update.Set through UpdateUser. Payment files go into a
 * GridFS bucket first, and only their id, size and name are then recorded in the user document.
 * Many write methods end by calling Dispose, which disposes the context that every later call on
 * the same instance also uses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Core.Interface;
using Dallanix.Data.Mongo;
using Dallanix.Data.Models.Mongo;
using MongoDB.Bson;
using MongoDB.Driver;
using MongoDB.Driver.GridFS;

namespace Dallanix.Data.Handlers
{
    public class UserLogMongoHandler
    {
        /// <summary>
        /// Shared by every query and by the GridFS bucket; Dispose releases it.
        /// </summary>
        private IMongoDBContext _context;

        public UserLogMongoHandler(IMongoDBContext context)
        {
            _context = context;
        }

        public void Dispose()
        {
            _context.Dispose();
        }

        public UserLogMongoHandler(string connectionstring, string databaseName)
        {
            _context = new MongoDBContext(connectionstring, databaseName);
        }

        public UserLogMongoHandler(MongoDBContext db)
        {
            _context = db;
        }

        public IMongoDBContext Context()
        {
            return _context;
        }

        /// <summary>
        /// Returns null when no document has this UserId, and the first match if several do.
        /// </summary>
        public UserLog FindUser(long _userid)
        {
            var collection = _context.Database.GetCollection<UserLog>(MongoDBCollection.UserLog.ToString());
            var filter = Builders<UserLog>.Filter.Eq(eq => eq.UserId, _userid);
            return collection.Find(filter).FirstOrDefault();
        }

        /// <summary>
        /// Wraps any driver error in a new Exception whose message carries the driver's message,
        /// and keeps the original as the inner exception.
        /// </summary>
        public void SaveUser(UserLog _item)
        {
            try
            {
                _context.Database.GetCollection<UserLog>(MongoDBCollection.UserLog.ToString()).InsertOne(_item);
            }
            catch (Exception ex)
            {
                throw new Exception("Insert into Mongo Failed with error : " + ex.Message, ex);
            }
        }

        public void UpdateUser(long _userid, UpdateDefinition<UserLog> _updateStatement)
        {
            try
            {
                var collection = _context.Database.GetCollection<UserLog>(MongoDBCollection.UserLog.ToString());
                var filter = Builders<UserLog>.Filter.Eq(eq => eq.UserId, _userid);
                collection.Find(filter).FirstOrDefault();
                // Success is judged by MatchedCount, not ModifiedCount, so an update that leaves
                // the document unchanged still succeeds; zero matches means there is no document
                // for the id.
                var result = collection.UpdateOne(filter, _updateStatement);
                if (result.MatchedCount == 1)
                {
                    return;
                }
                // This is thrown inside the try, so the catch below wraps it again and the message
                // carries the prefix twice.
                throw new Exception("Update into Mongo Failed with error");
            }
            catch (Exception ex)
            {
                throw new Exception("Update into Mongo Failed with error:" + ex.Message, ex);
            }
        }

        public void ReplaceUser(long _userid, UserLog _update)
        {
            try
            {
                var collection = _context.Database.GetCollection<UserLog>(MongoDBCollection.UserLog.ToString());
                var filter = Builders<UserLog>.Filter.Eq(eq => eq.UserId, _userid);
                // No options are passed, so nothing is upserted: a missing document gives no match
                // and the method throws.
                var result = collection.ReplaceOne(filter, _update, (ReplaceOptions)null);
                // Needs an acknowledged write with exactly one modified document; replacing a
                // document with an identical one reports zero modified and also throws.
                if (result.IsModifiedCountAvailable && result.ModifiedCount == 1)
                {
                    return;
                }
                throw new Exception("Replace into Mongo Failed with error");
            }
            catch (Exception ex)
            {
                throw new Exception("Replace into Mongo Failed with error:" + ex.Message, ex);
            }
        }

        public List<UserLog> FindUsers(List<long> userIds)
        {
            var collection = _context.Database.GetCollection<UserLog>(MongoDBCollection.UserLog.ToString());
            // Filters on the field name as a string, with the ids packed in a BsonArray; an empty
            // list matches no documents and gives an empty result.
            var filter = Builders<UserLog>.Filter.In<BsonValue>("UserId", new BsonArray(userIds));
            return collection.Find(filter).ToList();
        }

        public IFindFluent<UserLog, UserLog> GetCursor(List<long> userIds)
        {
            var collection = _context.Database.GetCollection<UserLog>(MongoDBCollection.UserLog.ToString());
            var filter = Builders<UserLog>.Filter.In<BsonValue>("UserId", new BsonArray(userIds));
            // The query runs only when the caller enumerates or materializes the returned find.
            return collection.Find(filter);
        }

        public List<TutorialItem> GetTutorialsOfUsers(List<long> userIds)
        {
            // Flattens the Tutorials lists of all matched documents in result order; a document
            // whose Tutorials is null makes AddRange throw.
            var tutorialLists = GetCursor(userIds).ToList().Select(ob => ob.Tutorials);
            var result = new List<TutorialItem>();
            foreach (var tutorials in tutorialLists)
            {
                result.AddRange(tutorials);
            }
            return result;
        }

        public void UpdateReferralConversion(long _referrerId, long _currentUserId)
        {
            try
            {
                // Loads the referrer. If there is none, the null dereference below is caught and
                // rethrown as a plain Exception carrying only the message.
                var user = FindUser(_referrerId);
                UpdateDefinition<UserLog> update = null;
                if (user.MongoReferralConversion != null)
                {
                    // ReferTo is a comma-joined id string. For current user 57, an entry holding
                    // "" becomes "57" and one holding "42" becomes "42,57". When no entry has a
                    // non-null ReferTo, a new entry is appended.
                    var conversion = user.MongoReferralConversion.Where(t => t.ReferTo != null).FirstOrDefault();
                    if (conversion != null && conversion.ReferTo == string.Empty)
                    {
                        conversion.ReferTo = _currentUserId.ToString();
                    }
                    else if (conversion != null)
                    {
                        conversion.ReferTo = conversion.ReferTo + "," + _currentUserId.ToString();
                    }
                    else
                    {
                        user.MongoReferralConversion.Add(new MongoReferralConversion { ReferTo = _currentUserId.ToString() });
                    }
                }
                else
                {
                    user.MongoReferralConversion = new List<MongoReferralConversion>();
                    user.MongoReferralConversion.Add(new MongoReferralConversion { ReferTo = _currentUserId.ToString() });
                }
                // The whole conversion list is written back, replacing what is stored in that
                // field.
                update = Builders<UserLog>.Update.Set(m => m.MongoReferralConversion, user.MongoReferralConversion);
                UpdateUser(user.UserId, update);
                Dispose();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        public void SetFreshChatRestoreId(long UserId, string RestoreId)
        {
            try
            {
                // Updates the restore id when the user document exists; otherwise inserts a new
                // document holding only the id and the restore id.
                var user = FindUser(UserId);
                if (user != null)
                {
                    UpdateDefinition<UserLog> update = null;
                    update = Builders<UserLog>.Update.Set(m => m.AdvanceFreshChatRestoreId, RestoreId);
                    UpdateUser(user.UserId, update);
                }
                else
                {
                    var newUser = new UserLog();
                    newUser.UserId = UserId;
                    newUser.AdvanceFreshChatRestoreId = RestoreId;
                    SaveUser(newUser);
                }
                Dispose();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        public void SavePaymentAttachment(string filePath, string filename, long _userId)
        {
            // The metadata marks the upload as an original-resolution image. The using block below
            // closes the file stream after the upload.
            var options = new GridFSUploadOptions
            {
                Metadata = new BsonDocument
                {
                    { "resolution", "original" },
                    { "ContentType", MediaTypes.Image.ToString() }
                }
            };
            using (var stream = File.OpenRead(filePath))
            {
                SavePaymentAttachment(stream, options, filename, _userId);
            }
        }

        public void SavePaymentAttachment(Stream file, GridFSUploadOptions options, string filename, long _userId)
        {
            // The bucket is created on each call, with its read preference set to secondary.
            var bucket = new GridFSBucket(_context.Database, new GridFSBucketOptions
            {
                BucketName = "PaymentAttachments",
                ReadPreference = ReadPreference.Secondary
            });
            try
            {
                // The user is looked up before the upload; a user with no document is refused
                // before any file is stored.
                var user = FindUser(_userId);
                if (user == null)
                {
                    throw new Exception("User " + _userId + " has no UserLog document");
                }
                ObjectId docId;
                long length;
                UpdateDefinition<UserLog> update;
                using (var uploadStream = bucket.OpenUploadStream(filename, options))
                {
                    // Id and Length are read before Close so that the attachment entry can record
                    // them.
                    file.CopyTo(uploadStream);
                    docId = uploadStream.Id;
                    length = uploadStream.Length;
                    uploadStream.Close();
                }
                update = null;
                if (user.PaymentAttachment == null)
                {
                    user.PaymentAttachment = new List<PaymentAttachment>();
                }
                // ChunkSize falls back to the bucket default when the options or their chunk size
                // are null. FileName drops the first eight characters, so "abcdefghreceipt.png" is
                // stored as "receipt.png". A name shorter than eight characters throws here, after
                // the file is already in the bucket.
                user.PaymentAttachment.Add(new PaymentAttachment
                {
                    DocId = docId,
                    ChunkSize = options?.ChunkSizeBytes ?? bucket.Options.ChunkSizeBytes,
                    FileName = filename.Remove(0, 8),
                    Length = length,
                    UploadDate = DateTime.Now
                });
                update = Builders<UserLog>.Update.Set(m => m.PaymentAttachment, user.PaymentAttachment);
                // If this update fails, the uploaded GridFS file stays in the bucket with no entry
                // in the user document.
                UpdateUser(user.UserId, update);
                Dispose();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        public void SaveReferralConversion(string referrercode, long _currentUserId)
        {
            try
            {
                // Always inserts a new document, without checking for an existing one. The empty
                // ReferTo and AddSubscriptionBy are the values that UpdateReferralConversion and
                // AddSubscriptionByUserId replace outright instead of appending to.
                var user = new UserLog();
                user.UserId = _currentUserId;
                user.MongoReferralConversion = new List<MongoReferralConversion>();
                user.MongoReferralConversion.Add(new MongoReferralConversion
                {
                    ReferTo = string.Empty,
                    isPremium = false,
                    RegisteredByReferral = referrercode,
                    AddSubscriptionBy = string.Empty
                });
                user.Tutorials = new List<TutorialItem>();
                // Each new document starts with one unseen Home tutorial.
                user.Tutorials.Add(new TutorialItem { Name = "Home", Seen = false });
                SaveUser(user);
                Dispose();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        public bool UpgradePremiumReferralConversion(long _userId)
        {
            try
            {
                var user = FindUser(_userId);
                // When there is no document, SaveReferralConversion creates one with an empty
                // referrer code, and the user is then read again.
                if (user == null)
                {
                    SaveReferralConversion(string.Empty, _userId);
                    user = FindUser(_userId);
                }
                try
                {
                    UpdateDefinition<UserLog> update = null;
                    if (user.MongoReferralConversion != null)
                    {
                        // Marks only the first non-premium entry, and writes nothing when every
                        // entry is already premium. This path returns true without calling
                        // Dispose.
                        var conversion = user.MongoReferralConversion.Where(t => !t.isPremium).FirstOrDefault();
                        if (conversion != null)
                        {
                            conversion.isPremium = true;
                            update = Builders<UserLog>.Update.Set(m => m.MongoReferralConversion, user.MongoReferralConversion);
                            UpdateUser(user.UserId, update);
                        }
                        return true;
                    }
                    // Reached only when the user has no conversion list; premium is recorded in a
                    // new list.
                    user.MongoReferralConversion = new List<MongoReferralConversion>();
                    user.MongoReferralConversion.Add(new MongoReferralConversion { ReferTo = string.Empty, isPremium = true });
                    update = Builders<UserLog>.Update.Set(m => m.MongoReferralConversion, user.MongoReferralConversion);
                    UpdateUser(user.UserId, update);
                    Dispose();
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        public bool AddSubscriptionByUserId(long CurrentUserId, long ReferUserId)
        {
            try
            {
                // Loads the referrer's document; the current user's id is the value that gets
                // recorded in it.
                var user = FindUser(ReferUserId);
                try
                {
                    UpdateDefinition<UserLog> update = null;
                    if (user.MongoReferralConversion != null)
                    {
                        // The first non-premium entry is used. If there is none, a new entry is
                        // added to the list.
                        var conversion = user.MongoReferralConversion.Where(t => !t.isPremium).FirstOrDefault();
                        if (conversion == null || conversion.AddSubscriptionBy != null)
                        {
                            // For current user 15, an entry holding "" becomes "15" and one
                            // holding "12" becomes "12,15".
                            if (conversion != null && conversion.AddSubscriptionBy == string.Empty)
                            {
                                conversion.AddSubscriptionBy = CurrentUserId.ToString();
                            }
                            else if (conversion != null)
                            {
                                conversion.AddSubscriptionBy = conversion.AddSubscriptionBy + "," + CurrentUserId.ToString();
                            }
                            else
                            {
                                user.MongoReferralConversion.Add(new MongoReferralConversion { AddSubscriptionBy = CurrentUserId.ToString() });
                            }
                        }
                        else
                        {
                            // An entry whose AddSubscriptionBy is null takes the id as its first
                            // one; the other entries are kept.
                            conversion.AddSubscriptionBy = CurrentUserId.ToString();
                        }
                    }
                    else
                    {
                        user.MongoReferralConversion = new List<MongoReferralConversion>();
                        user.MongoReferralConversion.Add(new MongoReferralConversion { AddSubscriptionBy = CurrentUserId.ToString() });
                    }
                    update = Builders<UserLog>.Update.Set(m => m.MongoReferralConversion, user.MongoReferralConversion);
                    UpdateUser(user.UserId, update);
                    Dispose();
                    return true;
                }
                catch (Exception)
                {
                    // Any failure after the lookup, including a missing document or a failed
                    // update, returns false instead of throwing.
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        public string[] CheckAddSubscriptionByUserId(long userId)
        {
            try
            {
                var user = FindUser(userId);
                string[] result = new string[0];
                if (user.MongoReferralConversion != null)
                {
                    // Reads only the first entry with a non-empty AddSubscriptionBy, so ids stored
                    // in later entries are not returned.
                    var conversion = user.MongoReferralConversion.Where(r => !string.IsNullOrEmpty(r.AddSubscriptionBy)).FirstOrDefault();
                    if (conversion != null)
                    {
                        // For example, "12,15" gives ["12", "15"].
                        result = Regex.Split(conversion.AddSubscriptionBy, ",");
                    }
                }
                return result;
            }
            catch (Exception)
            {
                // A missing document or any other error gives an empty array instead of an
                // exception.
                return new string[0];
            }
        }
    }
}
