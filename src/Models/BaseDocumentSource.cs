/*
 * Document payloads shared by Mongo storage, JSON and the audit table. BaseDocumentSource carries
 * the fields common to every document: Mongo and numeric ids, dates, a copy of company and contact
 * details, totals, and VAT and discount settings. SourceDocument extends it with line items,
 * references, currency, partial payment, deduction and deposit data, and is also an Entity
 * Framework complex type, so the audit row stores it inline. TaxDocumentSource extends the same
 * base with withholding-tax data. Members marked JsonIgnore are kept out of JSON in both
 * directions, so they must be filled from elsewhere after deserializing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Dallanix.Data.Interfaces.MongoDocument;
using Dallanix.Data.Models.Mongo;
using Dallanix.Data.Mongo;
using MongoDB.Bson;
using Newtonsoft.Json;

namespace Dallanix.Data.Models
{
    /// <summary>
    /// As a complex type it has no key of its own and exists only inside an owning entity such as
    /// the audit row.
    /// </summary>
    [Serializable]
    [ComplexType]
    public class SourceDocument : BaseDocumentSource
    {
        public string DocumentId { get; set; }
        public bool IsDelete { get; set; }
        public bool Approved { get; set; }
        /// <summary>
        /// VatRate sits beside the inherited VATRate; C# treats them as two properties, but their
        /// default complex-type columns, SourceDocument_VatRate and SourceDocument_VATRate, differ
        /// only in letter case.
        /// </summary>
        public int VatRate { get; set; }
        public decimal Value { get; set; }
        public Gallery Gallery { get; set; }
        public long? GalleryId { get; set; }
        public Contact Contact { get; set; }
        public List<DocumentReference> DocumentReferences { get; set; }
        public List<DocumentReference> ReferencedToMe { get; set; }
        public List<DocumentReference> ReferencedByMe { get; set; }
        public List<Tuple<IDocument, IMongoDocument>> RefDocuments { get; set; }
        public int StatusInt { get; }
        public bool IsInlineDiscount { get; set; }
        public bool IsInlineVat { get; set; }
        public decimal? VATValue { get; set; }
        public long? DocumentSerialNoPrefix { get; set; }
        public decimal? Tax { get; set; }
        public decimal InlineVatValue { get; set; }
        public decimal InlineDiscountValue { get; set; }
        public bool Published { get; set; }
        public int RunningNumberType { get; set; }
        public DateTime? RunningModifiedOn { get; set; }
        public decimal? VatAmount { get; set; }
        public bool IsMigrate { get; set; }
        public long? ResetTransactionId { get; set; }
        public string Reference { get; set; }
        public int CreditDays { get; set; }
        /// <summary>
        /// A new instance, or JSON without this field, starts at CreditTypes.DueDate.
        /// </summary>
        public CreditTypes CreditType { get; set; } = CreditTypes.DueDate;
        /// <summary>
        /// The Date data type and format only shape display and editing: two-digit day, two-digit
        /// month, four-digit year, in that order; JSON output is unaffected.
        /// </summary>
        [DataType(DataType.Date)]
        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}", ApplyFormatInEditMode = true)]
        public DateTime DueDate { get; set; }
        public List<ProductItem> ProductItems { get; set; }
        public ProductDiscountTypes DocumentDiscountTypes { get; set; }
        public long? SalesId { get; set; }
        public string SalesName { get; set; }
        public bool IsWithholding { get; set; }
        public decimal WithHeld { get; set; }
        /// <summary>
        /// When null, ReferenceDocumentTotal is left out of the JSON instead of being written as
        /// null; ReferenceId below works the same way.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public decimal? ReferenceDocumentTotal { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public long? ReferenceId { get; set; }
        /// <summary>
        /// JSON never carries ReferenceMongoId, so after deserializing it is null until code sets
        /// it.
        /// </summary>
        [JsonIgnore]
        public string ReferenceMongoId { get; set; }
        public bool UseInlineDiscount { get; set; }
        public bool UseInlineVat { get; set; }
        public bool UseReceiptDeduction { get; set; }
        /// <summary>
        /// Description, CategoryName and CategoryId below are also left out of JSON.
        /// </summary>
        [JsonIgnore]
        public string Description { get; set; }
        [JsonIgnore]
        public string CategoryName { get; set; }
        [JsonIgnore]
        public long? CategoryId { get; set; }
        public bool IsForeignCurrency { get; set; }
        public Currency ForeignCurrency { get; set; }
        public decimal ExchangeRate { get; set; }
        public decimal ForeignTotal { get; set; }
        public string IssueReasonCode { get; set; }
        public string IssueReasonText { get; set; }
        public string IssueReasonTextForeign { get; set; }
        public ExpenseCategoryViewTypes? ExpenseCategoryViewType { get; set; }
        /// <summary>
        /// The partial-payment, deduction and deposit members are nullable, so null marks a value
        /// never set, as distinct from zero.
        /// </summary>
        public PartialPaymentMethod? PartialPaymentMethod { get; set; }
        public decimal? PartialPercent { get; set; }
        public decimal? PartialAmount { get; set; }
        public DateTime? PartialManualDate { get; set; }
        public decimal? PartialManualPercent { get; set; }
        public decimal? PartialManualAmount { get; set; }
        public decimal? PartialManualVatValue { get; set; }
        public decimal? PartialManualGrandTotal { get; set; }
        public decimal? DeductionAmount { get; set; }
        public DeductionType? DocumentDeductionType { get; set; }
        public DepositDocumentType? DepositDocumentType { get; set; }
        public decimal? DepositAmount { get; set; }
        public decimal? TotalAfterDeposit { get; set; }
        public decimal? RemainingPaymentAmount { get; set; }
        public string DepositDocumentSerial { get; set; }
        public bool DepositFirstIsVat { get; set; }
        public decimal? DepositFirstVatValue { get; set; }
    }

    /// <summary>
    /// Withholding-tax variant of the base document; unlike SourceDocument it is not a complex
    /// type, so it is not embedded in the audit row.
    /// </summary>
    [Serializable]
    public class TaxDocumentSource : BaseDocumentSource
    {
        
        [DataType(DataType.Date)]
        [DisplayFormat(DataFormatString = "{0:dd/mm/yyyy}", ApplyFormatInEditMode = true)]
        public Entity Entity { get; set; }
        public List<WithholdingTaxItem> WithholdingTaxItems { get; set; }
        public decimal TotalTaxWithheld { get; set; }
        public TaxPayments? TaxPayment { get; set; }
        public string TaxPaymentOthers { get; set; }
        public string ProvidentFundNumber { get; set; }
        public decimal? ProvidentFundAmount { get; set; }
        public decimal? SocialSecurityAmount { get; set; }
        /// <summary>
        /// Newtonsoft writes these names exactly as declared, so the JSON keys are useInlineVat,
        /// useInlineDiscount and textOther, unlike UseInlineVat on SourceDocument.
        /// </summary>
        public bool useInlineVat { get; set; }
        public bool useInlineDiscount { get; set; }
        public string textOther { get; set; }
        public ProductDiscountTypes DocumentDiscountTypes { get; set; }
        /// <summary>
        /// Income and IncomeNoVat are excluded from JSON and must be set after deserializing if
        /// they are needed.
        /// </summary>
        [JsonIgnore]
        public string Income { get; set; }
        [JsonIgnore]
        public decimal IncomeNoVat { get; set; }
    }

    /// <summary>
    /// Both Mongo interfaces are implemented here, so every derived document can be handled through
    /// either one.
    /// </summary>
    public class BaseDocumentSource : IMongoDocument, ISimpleMongoDocument
    {
        /// <summary>
        /// Written to JSON as its hex string, and read back from it.
        /// </summary>
        [JsonConverter(typeof(ObjectIdConverter))]
        public ObjectId Id { get; set; }
        /// <summary>
        /// Numeric id kept beside the Mongo ObjectId Id.
        /// </summary>
        public long SqlId { get; set; }
        public string DocumentSerial { get; set; }
        /// <summary>
        /// CreatedOn is not serialized while ModifiedOn is, so a JSON round trip leaves CreatedOn
        /// at DateTime.MinValue.
        /// </summary>
        [JsonIgnore]
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }
        [DataType(DataType.Date)]
        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}", ApplyFormatInEditMode = true)]
        public DateTime PublishedOn { get; set; }
        /// <summary>
        /// DocumentDate is likewise dropped from JSON despite its display formatting.
        /// </summary>
        [JsonIgnore]
        [DataType(DataType.Date)]
        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}", ApplyFormatInEditMode = true)]
        public DateTime DocumentDate { get; set; }
        public long CreatedBy { get; set; }
        [DataType(DataType.Date)]
        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}", ApplyFormatInEditMode = true)]
        public DateTime? ReferenceDate { get; set; }
        public long CompanyId { get; set; }
        public string CompanyTaxId { get; set; }
        public string CompanyName { get; set; }
        public string CompanyNameEn { get; set; }
        public string CompanyAddress { get; set; }
        public string CompanyAddressEn { get; set; }
        public string CompanyAddressLine2 { get; set; }
        public string CompanyAddressLine2En { get; set; }
        public string CompanyAddressLine3 { get; set; }
        public string CompanyAddressLine3En { get; set; }
        public string Branch { get; set; }
        public string BranchEn { get; set; }
        public string CompanyWebsite { get; set; }
        public string Phone { get; set; }
        public string Mobile { get; set; }
        public string Fax { get; set; }
        public string Address { get; set; }
        public int? ProvinceId { get; set; }
        public int? AmphurId { get; set; }
        public int? DistrictId { get; set; }
        public string ZipCode { get; set; }
        public long ContactId { get; set; }
        public string ContactCode { get; set; }
        public string ContactName { get; set; }
        public string ContactAddress { get; set; }
        public string ContactAddressLine2 { get; set; }
        public string ContactAddressLine3 { get; set; }
        public string ContactTaxId { get; set; }
        public string ContactBranch { get; set; }
        public string ContactPerson { get; set; }
        public string ContactNumber { get; set; }
        public string ContactEmail { get; set; }
        public ContactGroups ContactGroup { get; set; }
        public string ContactZipCode { get; set; }
        public string ContactShippingAddress { get; set; }
        public string ContactFax { get; set; }
        public string ContactNumberOffice { get; set; }
        public string Name { get; set; }
        public string InternalNotes { get; set; }
        public decimal RoundingAdjustment { get; set; }
        public decimal SubTotal { get; set; }
        public decimal Total { get; set; }
        public string Remarks { get; set; }
        public bool ShowSignatureOrStamp { get; set; }
        public decimal ExemptAmount { get; set; }
        public decimal VatableAmount { get; set; }
        public decimal TotalAfterDiscount { get; set; }
        public string CancelCode { get; set; }
        public string CancelText { get; set; }
        /// <summary>
        /// An int, so the rate has no fractional part; inside the audit row its column is renamed
        /// to avoid a clash with SourceDocument's VatRate.
        /// </summary>
        public int VATRate { get; set; }
        /// <summary>
        /// Defaults to true: a new instance, or JSON that omits IsVat, reads IsVat as true until it
        /// is set false.
        /// </summary>
        public bool IsVat { get; set; } = true;
        public bool IsVatInclusive { get; set; }
        public bool IsDicountAsPercentage { get; set; }
        public decimal DiscountPercentage { get; set; }
        public decimal Discount { get; set; }
        public bool IsReCalculate { get; set; }
        public int Version { get; set; }
        public string SaleAndPurchaseChannel { get; set; }
        /// <summary>
        /// A protected field, so Newtonsoft does not serialize it and Entity Framework does not map
        /// it; each instance builds its own settings. PreserveReferencesHandling.Objects writes $id
        /// markers and $ref pointers so that an object reached twice is written once, and
        /// ReferenceLoopHandling.Ignore skips a reference back to an object still being written.
        /// </summary>
        protected JsonSerializerSettings serializerSettings = new JsonSerializerSettings()
        {
            PreserveReferencesHandling = PreserveReferencesHandling.Objects,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore
        };
    }
}
