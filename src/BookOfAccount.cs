/*
 * Represents one ledger line stored as a MongoDB document: a journal entry's posting against a
 * chart-of-account, with its debit or credit side, status, dates, amount and running balances.
 * Decimal amounts are stored as BSON Decimal128. The related journal entry, account and index
 * entries are left out of JSON output. ChartOfAccountName is neither stored in MongoDB nor mapped
 * relationally, but is written to JSON as DisplayName.
 */
using Dallanix.Data.Interfaces.MongoDocument;
using Dallanix.Data.Models.Mongo;
using Dallanix.Data.Mongo;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Dallanix.Data
{
    public class BookOfAccount : ISimpleMongoDocument
    {
        /// <summary>
        /// BsonId makes this the document's _id, while JsonIgnore and IgnoreDataMember keep it out
        /// of Json.NET and data-contract output.
        /// </summary>
        [BsonId]
        [JsonConverter(typeof(ObjectIdConverter))]
        [IgnoreDataMember]
        [JsonIgnore]
        public ObjectId Id { get; set; }
        public long JournalEntryId { get; set; }
        public long CompanyId { get; set; }
        public FinancialTransactionType DebitCredit { get; set; }        
        public BookOfAccountStatus BookOfAccountStatus { get; set; }
        public long ChartOfAccountId { get; set; }

        /// <summary>
        /// The display format is a two-digit day, a two-digit month and a four-digit year separated
        /// by slashes, and it also applies in edit mode.
        /// </summary>
        [DataType(DataType.Date)]
        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}", ApplyFormatInEditMode = true)]
        public DateTime? PostedDate { get; set; }

        [DataType(DataType.Date)]
        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}", ApplyFormatInEditMode = true)]
        public DateTime CreatedOn { get; set; }

        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}", ApplyFormatInEditMode = true)]
        public DateTime ModifiedOn { get; set; }

        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}", ApplyFormatInEditMode = true)]
        public DateTime? ApprovedOn { get; set; }

        /// <summary>
        /// AllowTruncation lets the driver convert between decimal and Decimal128 even when
        /// precision would be lost, instead of throwing.
        /// </summary>
        [BsonRepresentation(BsonType.Decimal128, AllowTruncation = true)]
        public decimal Value { get; set; }

        [BsonRepresentation(BsonType.Decimal128, AllowTruncation = true)]
        public decimal Balance { get; set; }

        [BsonRepresentation(BsonType.Decimal128, AllowTruncation = true)]
        public decimal ExcludeVoidBalance { get; set; }
        public int RowNumber { get; set; }

        public string Description { get; set; }

        public string DescriptionForeign { get; set; }

        [JsonIgnore]
        public IList<BookOfAccountIndex> BookOfAccountIndex { get; set; }
        [JsonIgnore]
        public JournalEntry JournalEntry { get; set; }
        [JsonIgnore]
        public ChartOfAccount ChartOfAccount { get; set; }
        [NotMapped]
        [BsonIgnore]
        [JsonProperty(PropertyName = "DisplayName")]
        public string ChartOfAccountName { get; set; }
    }
}
