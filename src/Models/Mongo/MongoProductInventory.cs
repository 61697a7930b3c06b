using System;
using System.ComponentModel.DataAnnotations;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using Dallanix.Data.Mongo;
using Dallanix.Data.Interfaces.MongoDocument;

namespace Dallanix.Data.Models.Mongo
{

    /// <summary>
    /// Extra stored elements are ignored on read, so stock records written with more fields still
    /// load.
    /// </summary>
    [Serializable]
    [BsonIgnoreExtraElements]
    public class MongoProductInventory : ISimpleMongoDocument
    {
        /// <summary>
        /// The ObjectId is excluded from JSON and data contracts, so clients cannot set or see it.
        /// </summary>
        [BsonId, JsonConverter(typeof(ObjectIdConverter)), IgnoreDataMember(), JsonIgnore]
        public ObjectId Id { get; set; }
        public long CompanyId { get; set; }

        public long ProductId { get; set; }
        public string ProductName { get; set; }

        [BsonDefaultValue("")]
        public string ProductCode { get; set; }

        [BsonDefaultValue(0)]
        public long DocumentId { get; set; }

        [BsonDefaultValue("")]
        public string DocumentSerial { get; set; }
        /// <summary>
        /// Nullable, so a movement that has no document stores a null type.
        /// </summary>
        public DocumentTypes? DocumentType { get; set; }

        [DataType(System.ComponentModel.DataAnnotations.DataType.Date)]
        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}", ApplyFormatInEditMode = true)]
        public DateTime PublishedOn { get; set; }

        [DataType(System.ComponentModel.DataAnnotations.DataType.Date)]
        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}", ApplyFormatInEditMode = true)]
        public DateTime DocumentCreatedOn { get; set; }

        public int RowIndex { get; set; }

        public InventoryType Type { get; set; }

        /// <summary>
        /// Identifies the price per unit of incoming item 
        /// </summary>
        [BsonRepresentation(BsonType.Decimal128, AllowTruncation = true)]
        public decimal UnitPrice { get; set; }

        [BsonRepresentation(BsonType.Decimal128, AllowTruncation = true)]
        public decimal Discount { get; set; }

        /// <summary>
        /// Identifies the quantity of incoming item direction
        /// </summary>
        [BsonRepresentation(BsonType.Decimal128, AllowTruncation = true)]
        public decimal Quantity { get; set; }

        /// <summary>
        ///  Original Qunatity of the doc
        /// </summary>
        [BsonRepresentation(BsonType.Decimal128, AllowTruncation = true)]
        public decimal DocumentQuantity { get; set; }

        [BsonRepresentation(BsonType.Decimal128, AllowTruncation = true)]
        public decimal StockOnHand { get; set; }

        [BsonDefaultValue("")]
        public string Remarks { get; set; }

        /// <summary>
        /// The default of 0 is used when the element is missing, so it is read back as the enum's
        /// zero value rather than null.
        /// </summary>
        [BsonDefaultValue(0)]
        public AdjustInventoryReason? Reason { get; set; }

        [BsonDefaultValue("")]
        public string ReasonDescription { get; set; }

        [BsonDefaultValue(0)]
        public long ContactId { get; set; }

        [BsonDefaultValue("")]
        public string ContactName { get; set; }

        [BsonDefaultValue(false)]
        public bool IsDelete { get; set; }

        [BsonDefaultValue(false)]
        public bool IsClosedPeriod { get; set; }

        [DataType(System.ComponentModel.DataAnnotations.DataType.Date)]
        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}", ApplyFormatInEditMode = true)]
        public DateTime? ClosedPeriodDate { get; set; }

        [BsonDefaultValue(0)]
        public long ClosedPeriodBy { get; set; }

        /// <summary>
        /// Records without a Warehouse element read back as warehouse 1.
        /// </summary>
        [BsonDefaultValue(1)]
        public int Warehouse { get; set; }

        [BsonRepresentation(BsonType.Decimal128, AllowTruncation = true)]
        public decimal WarehouseStock { get; set; }

        public long UnitId { get; set; }

        [BsonDefaultValue("")]
        public string UnitName { get; set; }

        /// <summary>
        /// Defaults to 1 when missing, so older records convert units one-to-one.
        /// </summary>
        [BsonDefaultValue(1), BsonRepresentation(BsonType.Decimal128, AllowTruncation = true)]
        public decimal UnitMultiplier { get; set; }

        /// <summary>
        /// These members are not persisted or serialized; they only carry state during a single
        /// calculation and are lost after a save.
        /// </summary>
        [BsonIgnore, JsonIgnore]
        public decimal? DifferentialQuantity { get; set; }

        [BsonIgnore, JsonIgnore]
        public bool IsDifferent { get; set; }

        [BsonIgnore, JsonIgnore]
        public bool IsOverSold { get; set; }

        public bool IsMigrate { get; set; }

        public bool ExcludeCalculate { get; set; }

        /// <summary>
        /// Is not Null when the item is part of an inovice that invoice is the DocumentId or there is a relationship to another Invoice
        /// 
        /// EX: BEFORE: -1, We receive an Invoice with item that has 1 quantity ( Edit Mode: Reference = 1 )
        /// EX: AFTER : 0 , The Same Invoice gets send to us including modification to set quantity to 2 ( Edit Mode: Reference = 0 , New Inv Qty = 2)
        /// RESULT    : +1, We add another inventory of the specific diff( qty to add input - qty to add current inventory of same doc )
        /// </summary>
        [BsonIgnore, JsonIgnore]
        public Boolean? ReferenceInvoice { get; set; }
    }
}
