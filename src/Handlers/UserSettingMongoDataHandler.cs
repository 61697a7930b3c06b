/*
 * Keeps per-user settings in a MongoDB collection, keyed by the pair of company id and user id.
 * SaveSettings, ReplaceSettings and FindSettings each dispose the shared context once their
 * database call returns, so the context is disposed after any one of them succeeds.
 * SetDefaultSettings builds a document holding only the two ids and stores it through
 * SaveSettings.
 */
using Core.Interface;
using Dallanix.Data.MongoDocumentModels;
using Dallanix.Data.Exceptions;
using MongoDB.Driver;
using System.Linq;
using System;
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace Dallanix.Data.Handlers
{
    public class UserSettingMongoDataHandler
    {
        IMongoDBContext _context = null;
        public void Dispose()
        {
            _context.Dispose();
        }
        public UserSettingMongoDataHandler(IMongoDBContext db)
        {
            _context = db;
        }

        public IMongoDBContext Context()
        {
            return _context;
        }
        public bool SaveSettings(UserSetting userSetting)
        {
            try
            {
                var settingCollection = _context.Database.GetCollection<UserSetting>(MongoDBCollection.UserSettingsCollection.ToString());
                settingCollection.InsertOne(userSetting);

                // Dispose runs only after a successful insert; when the insert fails, the context
                // is not disposed, and the error is logged and reported as false.
                this.Dispose();
                return true;
            }
            catch (System.Exception ex)
            {
                Logger.Write(ex.ToString());
                return false;
            }
        }

        public bool ReplaceSettings(UserSetting userSetting)
        {
            try
            {
                var settingCollection = _context.Database.GetCollection<UserSetting>(MongoDBCollection.UserSettingsCollection.ToString());
                // Both ids must match, so one user can have separate settings in each company.
                var filter = Builders<UserSetting>.Filter.Eq(eq => eq.CompanyId, userSetting.CompanyId) & Builders<UserSetting>.Filter.Eq(eq => eq.UserId, userSetting.UserId);
                // Upsert inserts when no document matches: MatchedCount is then 0 and the
                // upserted id is set, and either one is success.
                var replaceResult = settingCollection.ReplaceOne(filter, userSetting, new UpdateOptions() { IsUpsert = true });
                // Disposed before the result is checked, so the context is closed whether the
                // outcome is true or false.
                this.Dispose();
                if (replaceResult.MatchedCount == 1 || replaceResult.UpsertedId != null)
                {
                    return true;
                }
                return false;
            }
            catch (System.Exception ex)
            {
                Logger.Write(ex.ToString());
                // The message carries the full exception text, and the original is kept as the
                // inner exception.
                throw new FlowDataException(DataExceptionCode.CreateUpdateError, "Replace into Mongo UserSettingsCollection Failed with error : " + ex.ToString(), ex);
            }

        }

        public UserSetting FindSettings(long companyId, long userId)
        {
            var settingCollection = _context.Database.GetCollection<UserSetting>(MongoDBCollection.UserSettingsCollection.ToString());
            var filter = Builders<UserSetting>.Filter.Eq(eq => eq.CompanyId, companyId) & Builders<UserSetting>.Filter.Eq(eq => eq.UserId, userId);
            // FirstOrDefault returns null when the pair has no document.
            var setting = settingCollection.Find(filter).FirstOrDefault();
            this.Dispose();
            return setting;
        }

        public UserSetting SetDefaultSettings(long companyId, long userId)
        {
            try
            {
                // Only the two ids are set; every other property keeps what the UserSetting
                // constructor gives it.
                var userSetting = new UserSetting();
                userSetting.CompanyId = companyId;
                userSetting.UserId = userId;

                // Null when the save failed, so an unsaved object never looks stored.
                return this.SaveSettings(userSetting) ? userSetting : null;
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
        }
    }
}
