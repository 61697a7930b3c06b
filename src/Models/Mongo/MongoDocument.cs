/*
 * Extends the shared base fields with what a line-item document stores: product items, credit
 * terms, withholding, links to a referenced document, foreign-currency totals, and partial
 * payment, deduction and deposit figures. Several optional fields are left out of BSON or JSON
 * when null, or are always hidden from JSON. GetUpdateModel loads an existing document through
 * InvoiceMongoDataHandler and returns it with its Id replaced.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Driver;
using MongoDB.Driver.GridFS;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Core;
using Dallanix.Data.Mongo;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Dallanix.Data.Handlers;
using Dallanix.Data.Interfaces.MongoDocument;

namespace Dallanix.Data.Models.Mongo
{
    /// <summary>
    /// BsonIgnoreExtraElements makes deserialization skip stored elements that have no matching
    /// property instead of throwing, so documents carrying extra fields still load.
    /// </summary>
    [Serializable]
    [BsonIgnoreExtraElements]
    public class MongoDocument : BaseMongoDocument
    {
        public string Reference { get; set; }

        /// <summary>
        /// A stored document without this element reads back as CreditTypes.None.
        /// </summary>
        [BsonDefaultValue(CreditTypes.None)]
        public CreditTypes CreditType { get; set; }

        public int CreditDays { get; set; }

        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}",
                       ApplyFormatInEditMode = true)]
        [DataType(DataType.Date)]
        public DateTime DueDate { get; set; }

        public List<ProductItem> ProductItems { get; set; }

        public ProductDiscountTypes DocumentDiscountTypes { get; set; }

        public long? SalesId { get; set; }

        public string SalesName { get; set; }

        [BsonDefaultValue(false)]
        public bool IsWithholding { get; set; }

        public decimal WithHeld { get; set; }

        /// <summary>
        /// Null is omitted from both JSON and BSON output, so an absent element means the document
        /// has no referenced total.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [BsonIgnoreIfNull]
        public decimal? ReferenceDocumentTotal { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [BsonIgnoreIfNull]
        public long? ReferenceId { get; set; }

        /// <summary>
        /// Written to MongoDB only when set, and never sent to or read from JSON.
        /// </summary>
        [JsonIgnore]
        [BsonIgnoreIfNull]
        public string ReferenceMongoId { get; set; }

        public bool UseInlineDiscount { get; set; }

        public bool UseInlineVat { get; set; }

        public bool UseReceiptDeduction { get; set; }

        /// <summary>
        /// The same pattern covers the category fields below: stored only when non-null and kept
        /// out of JSON.
        /// </summary>
        [JsonIgnore]
        [BsonIgnoreIfNull]
        public string Description { get; set; }

        [JsonIgnore]
        [BsonIgnoreIfNull]
        public string CategoryName { get; set; }

        [JsonIgnore]
        [BsonIgnoreIfNull]
        public long? CategoryId { get; set; }
        
        //New For Export Invoice
        [BsonDefaultValue(false)]
        public bool IsForeignCurrency { get; set; }
        public Currency ForeignCurrency { get; set; }
        public decimal ExchangeRate { get; set; }
        public decimal ForeignTotal { get; set; }

        public string IssueReasonCode { get; set; }       
        public string IssueReasonText { get; set; }       
        public string IssueReasonTextForeign { get; set; }

        /// <summary>
        /// Stored only when it has a value.
        /// </summary>
        [BsonIgnoreIfNull]
        public ExpenseCategoryViewTypes? ExpenseCategoryViewType { get; set; }
        
        /// <summary>
        /// These nullable fields carry no BsonIgnoreIfNull, so an unset value is written to MongoDB
        /// as an explicit BSON null.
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


        /// <summary>
        /// The ObjectId constructor throws on a string that is not a valid ObjectId, before any
        /// lookup happens. If FindDocument returns null, the Id assignment throws. Otherwise the
        /// loaded model comes back with its Id overwritten, so saving it does not reuse the loaded
        /// document's id.
        /// </summary>
        public static MongoDocument GetUpdateModel(string _lastVersionId, InvoiceMongoDataHandler _context)
        {
            var model = _context.FindDocument(new ObjectId(_lastVersionId));
            model.Id = new ObjectId();

            return model;
        }
    }
}
