/*
 * Stores, for each company, a MongoDB record of search-index progress built as a tree of Index
 * nodes: one for products, one for contacts, and a DocumentIndex branch that holds its own status
 * plus one child Index per document kind. Every node carries a success flag, status, message,
 * created and modified times, and a retry count. The constructors pass one nullable init flag down
 * the whole tree. When it is true, each node starts as Pending and not successful, with CreatedOn
 * set to local now. When it is null or false, the nodes are created but their fields keep default
 * values. BsonIgnoreExtraElements lets stored documents with extra fields still load into these
 * classes.
 */
using System;
using MongoDB.Bson;
using MongoDB.Driver;
using System.Data.Entity;
using Dallanix.Data.Models;
using MongoDB.Bson.Serialization.Options;
using MongoDB.Bson.Serialization.Serializers;
using MongoDB.Bson.Serialization.Attributes;

namespace Dallanix.Data.Models.Mongo
{
    [BsonIgnoreExtraElements]
    public class ElasticsearchIndexStatus
    {
        [BsonId]
        public ObjectId Id { get; set; }
        public long CompanyId { get; set; }
        public string Message { get; set; }

        #region Document
        public Index Product { get; set; }
        public Index Contact { get; set; }
        public DocumentIndex Document { get; set; }
        #endregion
        /// <summary>
        /// Update each index status to Pending
        /// Should use this constructor to create new document.
        /// </summary>
        /// <param name="init"></param>
        public ElasticsearchIndexStatus(bool? init = null)
        {
            Document = new DocumentIndex(init);
            Product = new Index(init);
            Contact = new Index(init);
        }
        /// <summary>
        /// This overload always passes true, so a record built with a company id starts with every
        /// node in the tree Pending.
        /// </summary>
        public ElasticsearchIndexStatus(long companyId)
        {
            Document = new DocumentIndex(true);
            Product = new Index(true);
            Contact = new Index(true);
            CompanyId = companyId;

        }
    }
    [BsonIgnoreExtraElements]
    public class Index
    {
        public bool Success { get; set; }
        public IndexStatus Status { get; set; }
        public string Message { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }
        /// <summary>
        /// No constructor sets Retries or ModifiedOn, so they start at 0 and DateTime.MinValue.
        /// </summary>
        public int Retries { get; set; }
        public Index(bool? init = null)
        {
            // init is nullable, so both null and false skip this block. Success then stays false,
            // Status keeps its enum zero value, CreatedOn stays DateTime.MinValue and Message
            // stays null.
            if (init != null && (bool)init)
            {
                Success = false;
                Status = IndexStatus.Pending;
                CreatedOn = DateTime.Now;
                Message = string.Empty;
            }
        }
    }
    [BsonIgnoreExtraElements]
    public class DocumentIndex : Index
    {
        /// <summary>
        /// base(null) makes the base constructor do nothing, so the top-level fields of this node
        /// are set only by the block below.
        /// </summary>
        public DocumentIndex(bool? init = null):base(null)
        {
            if (init != null && (bool)init)
            {
                Success = false;
                Status = IndexStatus.Pending;
                CreatedOn = DateTime.Now;
            }
            // Each of the twelve child nodes gets the same init value, so true marks every
            // document kind Pending along with the branch itself.
            Quotation = new Index(init);
            BillingNote = new Index(init);
            Invoice = new Index(init);
            Receipt = new Index(init);
            PurchaseOrder = new Index(init);
            Purchase = new Index(init);
            Expense = new Index(init);
            CreditNote = new Index(init);
            DebitNote = new Index(init);
            CashInvoice = new Index(init);
            WithholdingTax = new Index(init);
            PaymentSlip = new Index(init);
        }

        public Index Quotation { get; set; }
        public Index BillingNote { get; set; }
        public Index Invoice { get; set; }
        public Index Receipt { get; set; }
        public Index PurchaseOrder { get; set; }
        public Index Purchase { get; set; }
        public Index Expense { get; set; }
        public Index CreditNote { get; set; }
        public Index DebitNote { get; set; }
        public Index CashInvoice { get; set; }
        public Index WithholdingTax { get; set; }
        public Index PaymentSlip { get; set; }
    }
}
