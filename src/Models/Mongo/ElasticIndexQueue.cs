/*
 * Keeps a per-company MongoDB record of search indexing state for products, contacts and several
 * document kinds. Each slot is an ElasticIndex holding a status, message, creation time and retry
 * count. Every constructor fills each nested slot with a new Pending entry, so a freshly built
 * record has no null sub-entries. Stored fields that no property maps to are skipped when reading.
 */
using MongoDB.Bson.Serialization.Attributes;
using System;

namespace Dallanix.Data.Models.Mongo
{
    [BsonIgnoreExtraElements]
    public class ElasticIndexQueue
    {
        public ElasticIndexQueue()
        {
            Document = new ElasticDocumentIndex();
            Product = new ElasticIndex();
            Contact = new ElasticIndex();
        }
        public ElasticIndexQueue(long companyId)
        {
            Document = new ElasticDocumentIndex();
            Product = new ElasticIndex();
            Contact = new ElasticIndex();

            CompanyId = companyId;
        }

        /// <summary>
        /// CompanyId is the MongoDB _id, so there is at most one queue record per company.
        /// </summary>
        [BsonId]
        public long CompanyId { get; set; }
        public ElasticIndex Product { get; set; }
        public ElasticIndex Contact { get; set; }
        /// <summary>
        /// Document carries its own status alongside one ElasticIndex for each document kind below.
        /// </summary>
        public ElasticDocumentIndex Document { get; set; }
    }

    [BsonIgnoreExtraElements]
    public class ElasticIndex
    {
        public ElasticIndexStatus Status { get; set; }
        public string Message { get; set; }
        public DateTime CreatedOn { get; set; }
        public int Retries { get; set; }
        public ElasticIndex()
        {
            Status = ElasticIndexStatus.Pending;
            // CreatedOn uses the machine's local clock at construction time.
            CreatedOn = DateTime.Now;
            Message = string.Empty;
        }
    }

    [BsonIgnoreExtraElements]
    public class ElasticDocumentIndex : ElasticIndex
    {
        #region Contructors
        public ElasticDocumentIndex()
        {
            Status = ElasticIndexStatus.Pending;
            CreatedOn = DateTime.Now;
            Message = string.Empty;

            Quotation = new ElasticIndex();
            BillingNote = new ElasticIndex();
            Invoice = new ElasticIndex();
            Receipt = new ElasticIndex();
            PurchaseOrder = new ElasticIndex();
            Purchase = new ElasticIndex();
            CreditNote = new ElasticIndex();
            DebitNote = new ElasticIndex();
            CashInvoice = new ElasticIndex();
            WithholdingTax = new ElasticIndex();
            PaymentSlip = new ElasticIndex();
            Expense = new ElasticIndex();
        }
        #endregion

        #region properties
        public ElasticIndex Quotation { get; set; }
        public ElasticIndex BillingNote { get; set; }
        public ElasticIndex Invoice { get; set; }
        public ElasticIndex Receipt { get; set; }
        public ElasticIndex PurchaseOrder { get; set; }
        public ElasticIndex Purchase { get; set; }
        public ElasticIndex CreditNote { get; set; }
        public ElasticIndex DebitNote { get; set; }
        public ElasticIndex CashInvoice { get; set; }
        public ElasticIndex WithholdingTax { get; set; }
        public ElasticIndex Expense { get; set; }
        public ElasticIndex PaymentSlip { get; set; }
        #endregion
    }

    /// <summary>
    /// Default is zero, the value of an unset status; the constructors here start each entry at
    /// Pending instead.
    /// </summary>
    public enum ElasticIndexStatus
    {
        Default = 0,
        Pending = 1,
        Progress = 3,
        Success = 5,
        Error = 7,
        Reindexing = 9
    }
}
