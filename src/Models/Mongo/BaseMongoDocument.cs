/*
 * Defines the fields shared by stored business documents: identity and dates, the issuing company,
 * the contact, money totals, and VAT and discount settings. MongoDocument and TaxDocument build on
 * it. Its attributes map it two ways. MongoDB BSON attributes fix stored element names and supply
 * values for missing elements. Newtonsoft JsonIgnore leaves Id, CreatedOn and DocumentDate out of
 * JSON. It holds no logic, so every value comes from whoever fills it.
 */
using System;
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

namespace Dallanix.Data.Models.Mongo
{
    public class BaseMongoDocument : IMongoDocument, Dallanix.Data.Interfaces.MongoDocument.ISimpleMongoDocument
    {
        #region PROPERTIES

        /// <summary>
        /// Maps to the MongoDB _id element. JsonIgnore keeps it out of JSON in both directions, so
        /// a model read back from JSON carries no Id, and code needing the id must take it from the
        /// stored document.
        /// </summary>
        [BsonId]
        [JsonConverter(typeof(ObjectIdConverter))]
        [JsonIgnore]
        public ObjectId Id { get; set; }

        public string DocumentSerial { get; set; }

        [JsonIgnore]
        public DateTime CreatedOn { get; set; }

        public DateTime ModifiedOn { get; set; }

        /// <summary>
        /// The display attributes only tell data-annotation-aware UI to show and edit the date as
        /// day/month/year. They change nothing in how BSON or JSON store it.
        /// </summary>
        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}",
                       ApplyFormatInEditMode = true)]
        [DataType(DataType.Date)]
        public DateTime PublishedOn { get; set; }

        /// <summary>
        /// Like CreatedOn, this is skipped in JSON input and output but still stored in MongoDB.
        /// </summary>
        [JsonIgnore]
        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}",
                       ApplyFormatInEditMode = true)]
        [DataType(DataType.Date)]
        public DateTime DocumentDate { get; set; }

        public long CreatedBy { get; set; }

        /// <summary>
        /// Unlike the other dates, this one is nullable, so a document without a reference date
        /// holds null instead of DateTime's minimum.
        /// </summary>
        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}",
                       ApplyFormatInEditMode = true)]
        [DataType(DataType.Date)]
        public DateTime? ReferenceDate { get; set; }

        #region Company Properties

        public long CompanyId { get; set; }

        public string CompanyTaxId { get; set; }

        /// <summary>
        /// Name, the address lines and branch come in pairs, a base form and an En form. The other
        /// company fields have only one form.
        /// </summary>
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

        /// <summary>
        /// The location ids are nullable, so a document that never had them set reads null rather
        /// than 0.
        /// </summary>
        public int? ProvinceId { get; set; }

        public int? AmphurId { get; set; }
       
        public int? DistrictId { get; set; }

        public string ZipCode { get; set; }
        #endregion

        #region Contact Properties
        public long ContactId { get; set; }

        /// <summary>
        /// The contact fields are stored under Client-prefixed BSON names. Properties can be
        /// renamed in code, but these attribute strings must stay unchanged or existing documents
        /// lose these values on read.
        /// </summary>
        [BsonElement("ClientCode")]
        public string ContactCode { get; set; }

        [BsonElement("ClientName")]
        public string ContactName { get; set; }

        [BsonElement("ClientAddress")]
        public string ContactAddress { get; set; }

        [BsonElement("ClientAddressLine2")]
        public string ContactAddressLine2 { get; set; }

        [BsonElement("ClientAddressLine3")]
        public string ContactAddressLine3 { get; set; }

        [BsonElement("ClientTaxId")]
        public string ContactTaxId { get; set; }

        [BsonElement("ClientBranch")]
        public string ContactBranch { get; set; }

        public string ContactPerson { get; set; }

        public string ContactNumber { get; set; }

        public string ContactEmail { get; set; }

        public ContactGroups ContactGroup { get; set; }

        [BsonElement("ClientZipCode")]
        public string ContactZipCode { get; set; }

        public string ContactShippingAddress { get; set; }

        public string ContactFax { get; set; }

        public string ContactNumberOffice { get; set; }
        #endregion
        /// <summary>
        /// Stored as InvoiceName in MongoDB but named Name in code and in JSON.
        /// </summary>
        [BsonElement("InvoiceName")]
        public string Name { get; set; }

        public string InternalNotes { get; set; }

        /// <summary>
        /// The amounts use decimal, so sums of currency values stay exact rather than picking up
        /// binary rounding.
        /// </summary>
        public decimal RoundingAdjustment { get; set; }

        public decimal SubTotal { get; set; }

        public decimal Total { get; set; }

        public string Remarks { get; set; }

        /// <summary>
        /// A stored document without this element reads back as false.
        /// </summary>
        [BsonDefaultValue(false)]
        public bool ShowSignatureOrStamp { get; set; }

        public decimal ExemptAmount { get; set; }

        public decimal VatableAmount { get; set; }

        public decimal TotalAfterDiscount { get; set; }

        public string CancelCode { get; set; }

        public string CancelText { get; set; }

        #region VAT type property;

        /// <summary>
        /// Held as an int, so only whole-number rates can be stored.
        /// </summary>
        public int VATRate { get; set; }

        /// <summary>
        /// Calculate in SubTotal &amp;&amp; TotalAfterDiscount
        /// </summary>
        [BsonDefaultValue(true)]
        public bool IsVat { get; set; }

        /// <summary>
        /// Missing elements read as false here but as true for IsVat. A stored document with
        /// neither element therefore reads as IsVat true and IsVatInclusive false.
        /// </summary>
        [BsonDefaultValue(false)]
        public bool IsVatInclusive { get; set; }
        
        /// <summary>
        /// The property name is also the stored element name, so renaming it without adding a
        /// BsonElement mapping would drop this flag from existing documents.
        /// </summary>
        [BsonDefaultValue(false)]
        public bool IsDicountAsPercentage { get; set; }

        public decimal DiscountPercentage { get; set; }

        public decimal Discount { get; set; }

        #endregion

        public bool IsReCalculate { get; set; }

        public int Version { get; set; }

        public string SaleAndPurchaseChannel { get; set; }
        #endregion
    }
}
