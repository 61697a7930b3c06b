using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data
{
    /// <summary>
    /// A stored link between two documents of one company. The link fields come from
    /// Models.DocumentReferenceCache (Id, ReferenceId, ReferenceDocumentType,
    /// ReferenceDocumentSerial, DocumentId, DocumentType, DocumentSerial, Type); the table row adds
    /// the owning company.
    /// </summary>
    public class DocumentReference : Models.DocumentReferenceCache
    {
        public long CompanyId { get; set; }

        [ForeignKey("CompanyId")]
        public virtual Company Company { get; set; }
    }
}
