/*
 * Stores one global-settings document per company in a MongoDB collection and reads it back by
 * company id. SetDefaultSettings combines the other methods. It builds a new document with feature
 * flags off or takes the caller's document, and it fills missing remarks through
 * SetSalesDocumentsRemark. It then inserts through SaveSettings or replaces through
 * ReplaceSettings, and re-reads the stored copy with FindSettings. Write errors in ReplaceSettings
 * and UpdateSetUpWizardStatus surface as DallaNixException, while SaveSettings and
 * SetDefaultSettings turn failures into false or null.
 */
using Core;
using Core.Interface;
using Dallanix.Data.MongoDocumentModels;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using MongoDB.Driver;


namespace Dallanix.Data.Handlers
{
    public class SettingMongoDataHandler
    {
        /// <summary>
        /// Set only by the constructor; Dispose passes straight through to it.
        /// </summary>
        IMongoDBContext _context = null;
        public void Dispose()
        {
            _context.Dispose();
        }
        public SettingMongoDataHandler(IMongoDBContext db)
        {
            _context = db;
        }

        public IMongoDBContext Context()
        {
            return _context;
        }

        public bool ReplaceSettings(long _companyid, CompanyGlobalSetting _update)
        {
            try
            {
                var settingCollection = _context.Database.GetCollection<CompanyGlobalSetting>((MongoDBCollection.CompanysGlobalSetting).ToString());
                var filter = Builders<CompanyGlobalSetting>.Filter.Eq(eq => eq.CompanyId, _companyid);
                // The stored flag is always derived here, overwriting the caller's value on the
                // passed object too: UseVatExclusive true gives false, and false gives true.
                _update.InclusiveVatDocument = !_update.UseVatExclusive;
                // No upsert is requested, so a company with no document matches nothing and
                // nothing is written; the result is then false.
                var replaceResult = settingCollection.ReplaceOne(filter, _update);

                if (replaceResult.MatchedCount == 1)
                {
                    return true;
                }
                return false;
            }
            catch (System.Exception ex)
            {
                Logger.Write(ex.ToString());
                // The error is logged first and then wrapped as a critical Mongo error, which
                // SetDefaultSettings catches and turns into null.
                throw DallaNixException.CreateSystemException(ErrorLevel.Critical, LogType.MongoError, ex);
            }

        }
        public bool SaveSettings(CompanyGlobalSetting _item)
        {
            try
            {
                var settingCollection = _context.Database.GetCollection<CompanyGlobalSetting>((MongoDBCollection.CompanysGlobalSetting).ToString());
                settingCollection.InsertOne(_item);
                return true;
            }
            catch (System.Exception)
            {
                // Any insert error gives false, and nothing is logged.
                return false;
            }
        }

        public CompanyGlobalSetting FindSettings(long _companyid)
        {
            var settingCollection = _context.Database.GetCollection<CompanyGlobalSetting>((MongoDBCollection.CompanysGlobalSetting).ToString());
            var filter = Builders<CompanyGlobalSetting>.Filter.Eq(eq => eq.CompanyId, _companyid);
            // SingleOrDefault throws if more than one document has this company id, and returns
            // null if none has.
            return settingCollection.Find(filter).SingleOrDefault();
        }

        /// <summary>
        /// With no settings passed, a fresh document with feature flags off is inserted; otherwise
        /// the passed settings are replaced in place. On any failure the result is null, never an
        /// exception.
        /// </summary>
        public CompanyGlobalSetting SetDefaultSettings(long CompanyId, string remark, CompanyGlobalSetting companyGlobalSettings = null)
        {
            CompanyGlobalSetting obj = null;
            try
            {
                var item = companyGlobalSettings == null ? new CompanyGlobalSetting() : companyGlobalSettings;
                // Only a new document gets the defaults; a passed document keeps its own flags and
                // only has its missing remarks filled.
                if (companyGlobalSettings == null)
                {
                    item.CompanyId = CompanyId;
                    item.UseInlineDiscount = false;
                    item.UseInlineVat = false;
                    item.AroundOverSold = false;
                    item.InclusiveVatDocument = null;
                    item.DocumentsRemark = SetSalesDocumentsRemark(item, remark);
                }
                else
                {
                    companyGlobalSettings.DocumentsRemark = SetSalesDocumentsRemark(item, remark);
                }

                var processed = companyGlobalSettings == null ? SaveSettings(item) : ReplaceSettings(CompanyId, companyGlobalSettings);

                // Re-reading returns the stored form of the settings; a failed write gives null
                // without a read.
                obj = processed ? FindSettings(CompanyId) : null;
                //Clean step
                this.Dispose();
                // Reached only after Dispose has run. If Dispose throws, the catch still returns
                // the settings read just before it.
                return obj;
            }
            catch (System.Exception)
            {
                return obj;
            }
        }

        /// <summary>
        /// Turns off the same flags SetDefaultSettings starts with, on the passed object, and
        /// returns that same object; nothing is written to the database.
        /// </summary>
        public CompanyGlobalSetting SetFreeTrialExpired(CompanyGlobalSetting gbSetting)
        {
            gbSetting.UseInlineDiscount = false;
            gbSetting.UseInlineVat = false;
            gbSetting.AroundOverSold = false;
            gbSetting.InclusiveVatDocument = null;
            return gbSetting;
        }

        public DocumentsRemark SetSalesDocumentsRemark(CompanyGlobalSetting gbSetting, string CurrentRemarks)
        {
            // Existing per-document remarks are kept; only the document types without one get
            // CurrentRemarks.
            gbSetting.DocumentsRemark = gbSetting.DocumentsRemark ?? new DocumentsRemark();
            // Example: with Invoice "A" and every other remark null, CurrentRemarks "B" leaves
            // Invoice as "A" and sets the other six to "B". An empty string counts as set, because
            // only null is tested.
            gbSetting.DocumentsRemark.Quotation = gbSetting.DocumentsRemark.Quotation == null ? CurrentRemarks : gbSetting.DocumentsRemark.Quotation;
            gbSetting.DocumentsRemark.BillingNote = gbSetting.DocumentsRemark.BillingNote == null ? CurrentRemarks : gbSetting.DocumentsRemark.BillingNote;
            gbSetting.DocumentsRemark.Invoice = gbSetting.DocumentsRemark.Invoice == null ? CurrentRemarks : gbSetting.DocumentsRemark.Invoice;
            gbSetting.DocumentsRemark.Receipt = gbSetting.DocumentsRemark.Receipt == null ? CurrentRemarks : gbSetting.DocumentsRemark.Receipt;
            gbSetting.DocumentsRemark.CreditNote = gbSetting.DocumentsRemark.CreditNote == null ? CurrentRemarks : gbSetting.DocumentsRemark.CreditNote;
            gbSetting.DocumentsRemark.DebitNote = gbSetting.DocumentsRemark.DebitNote == null ? CurrentRemarks : gbSetting.DocumentsRemark.DebitNote;
            gbSetting.DocumentsRemark.PaymentSlip = gbSetting.DocumentsRemark.PaymentSlip == null ? CurrentRemarks : gbSetting.DocumentsRemark.PaymentSlip;

            // This is the object gbSetting already holds, so assigning the result back to
            // gbSetting.DocumentsRemark changes nothing.
            return gbSetting.DocumentsRemark;
        }

        public bool UpdateSetUpWizardStatus(long companyId, SetUpWizardStatusEnum status)
        {
            try
            {
                var settingCollection = _context.Database.GetCollection<CompanyGlobalSetting>((MongoDBCollection.CompanysGlobalSetting).ToString());
                var filter = Builders<CompanyGlobalSetting>.Filter.Eq(c => c.CompanyId, companyId);
                // The field is named by a string, so it has to match the stored element name.
                var update = Builders<CompanyGlobalSetting>.Update.Set("SetUpWizardStatus", status);
                // For a company with no document, the upsert creates one holding the CompanyId
                // from the equality filter plus this status.
                var result = settingCollection.UpdateOne(filter, update, new UpdateOptions { IsUpsert = true });

                // A match (even with the same status) or an upserted insert is success.
                return (result.IsAcknowledged && (result.MatchedCount > 0 || result.UpsertedId != null));
            }
            catch (System.Exception ex)
            {
                throw DallaNixException.CreateSystemException(ErrorLevel.Critical, LogType.MongoError, ex);
            }
        }

    }
}
