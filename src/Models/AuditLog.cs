/*
 * Audit row for one document action. It holds the document's ids, type and company and the action
 * taken. For each follow-up step (create/update, Elasticsearch, Redis reference, status change) it
 * keeps a state and the time that state last changed.
 */
using MongoDB.Bson;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data.Models
{
    public class AuditLog
    {
        /// <summary>
        /// The string Guid, not Id, is the primary key, so Id is an ordinary column.
        /// </summary>
        [Key]
        public String Guid { get; set; }
        public long Id { get; set; }
        public DateTime CreatedOn { get; set; }
        public long DocumentId { get; set; }
        public string DocumentIdStr { get; set; }
        public DocumentTypes DocumentType { get; set; }
        public long CompanyId { get; set; }
        public AuditState AuditState { get; set; }
        public DateTime AuditStateModifiedOn { get; set; }
        public DocumentCreateUpdateState DocumentCreateUpdateState { get; set; }
        public DateTime DocumentCreateUpdateStateModifiedOn { get; set; }
        public DocumentElasticsearchState DocumentElasticsearchState { get; set; }
        public DateTime DocumentElasticsearchStateModifiedOn { get; set; }
        public DocumentReferenceRedisState DocumentReferenceRedisState { get; set; }
        public DateTime DocumentReferenceRedisStateModifiedOn { get; set; }
        public DocumentChangeStatusState DocumentChangeStatusState { get; set; }
        public DateTime DocumentChangeStatusStateModifiedOn { get; set; }
        public long CreatedById { get; set; }
        public bool IsChecked { get; set; }
        /// <summary>
        /// Stored inline as SourceDocument_-prefixed columns of this table, because SourceDocument
        /// is a complex type.
        /// </summary>
        public SourceDocument SourceDocument { get; set; }
        public CreateUpdateMode DocumentAction { get; set; }
        public string FailedReason { get; set; }

    }
}
