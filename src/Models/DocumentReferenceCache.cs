using System;
using System.Linq;

namespace Dallanix.Data.Models
{
    /// <summary>
    /// A flattened copy of a link between two documents, with serials and types stored on both
    /// sides so lookups avoid loading either document.
    /// </summary>
    public class DocumentReferenceCache
    {
        public long Id { get; set; }
        /// <summary>
        /// ReferenceId and the fields after it name the referenced document; DocumentId and the
        /// fields after it name the document that holds the link.
        /// </summary>
        public long ReferenceId { get; set; }
        /// <summary>
        /// Document Type of reference document
        /// </summary>
        public DocumentTypes ReferenceDocumentType { get; set; }
        public string ReferenceDocumentSerial { get; set; }
        public long DocumentId { get; set; }
        /// <summary>
        /// Document Type from Input
        /// </summary>
        public DocumentTypes DocumentType { get; set; }
        public string DocumentSerial { get; set; }
        public DocumentReferenceTypes Type { get; set; }
    }
}
