/*
 * Defines the MongoDB document that holds one company's global settings, with a nested class of
 * remark text per document type. The constructor seeds the defaults: most feature flags start off,
 * the price-model, VAT-exclusive and receipt-deduction flags start on, and the setup wizard starts
 * as not configured.
 */
using MongoDB.Bson.Serialization.Attributes;

namespace Dallanix.Data.MongoDocumentModels
{
    /// <summary>
    /// Stored documents may carry fields this class lacks; they are dropped on read instead of
    /// failing deserialization.
    /// </summary>
    [BsonIgnoreExtraElements]
    public class CompanyGlobalSetting
    {
        /// <summary>
        /// The driver builds the object through this constructor before it applies stored values,
        /// so fields missing from an older document keep these defaults.
        /// </summary>
        public CompanyGlobalSetting()
        {
            this.UseInlineDiscount = false;
            this.UseInlineVat = false;
            this.UseForeignCurrency = false;
            this.AroundOverSold = false;
            this.InclusiveVatDocument = null;
            this.DocumentsRemark = null;
            this.NewPriceModel = true;
            this.UseVatExclusive = true;
            this.UseReceiptDeduction = true;
            this.PaymentInfoSettings = null;
            this.SetUpWizardStatus = SetUpWizardStatusEnum.NotConfigure;
            this.LockingPeriod = null;
            this.IsMigratedProductInventory = false;
            this.IsMigratedESDocument = false;
            this.IsMigratedESContact = false;
            this.DocumentSettings = null;
            this.DocumentFooterSetting = null;
            this.ElasticsearchIndexReady = new ElasticsearchIndexReady();
        }

        /// <summary>
        /// Mapped to _id, so each company can have at most one settings document.
        /// </summary>
        [BsonId]
        public long CompanyId { get; set; }
        public bool UseInlineDiscount { get; set; }
        public bool UseInlineVat { get; set; }
        public bool AroundOverSold { get; set; }
        public bool? InclusiveVatDocument { get; set; }
        public DocumentsRemark DocumentsRemark { get; set; }
        public bool NewPriceModel { get; set; }
        public bool UseForeignCurrency { get; set; }
        public bool UseReceiptDeduction { get; set; }
        public bool? UseVatExclusive { get; set; }
        public PaymentInfoSettings PaymentInfoSettings { get; set; }
        public DocumentFooterSetting DocumentFooterSetting { get; set; }
        public ElasticsearchIndexReady ElasticsearchIndexReady { get; set; }
        /// <summary>
        /// When null, the element is left out on write instead of being stored as null.
        /// </summary>
        [BsonIgnoreIfNull]
        public SetUpWizardStatusEnum? SetUpWizardStatus { get; set; }
        public LockingPeriod LockingPeriod { get; set; }
        /// <summary>
        /// Not set in the constructor, so it stays null until assigned.
        /// </summary>
        public bool? AuditScanFound { get; set; }
        [BsonIgnoreIfNull]
        public bool? IsMigratedProductInventory { get; set; }
        [BsonIgnoreIfNull]
        public bool? IsMigratedESDocument { get; set; }
        [BsonIgnoreIfNull]
        public bool? IsMigratedESContact { get; set; }
        /// <summary>
        /// Keyed by string and left out of the stored document while null, which is its default.
        /// </summary>
        [BsonIgnoreIfNull]
        public System.Collections.Generic.Dictionary<string, DocumentSetting> DocumentSettings { get; set; }
    }

    /// <summary>
    /// Holds optional remark text per document type; every property stays null until assigned.
    /// </summary>
    public class DocumentsRemark
    {
        public DocumentsRemark()
        { }
        public string Quotation { get; set; }
        public string BillingNote { get; set; }
        public string Invoice { get; set; }
        public string Receipt { get; set; }
        public string PurchaseOrder { get; set; }
        public string Purchase { get; set; }
        public string CreditNote { get; set; }
        public string DebitNote { get; set; }
        public string CashInvoice { get; set; }
        public string PaymentSlip { get; set; }
    }
}
