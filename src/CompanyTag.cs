/*
 * Entity Framework row that puts a text tag on one company document; all five key columns together
 * identify a row.
 */
namespace Dallanix.Data
{
    using Newtonsoft.Json;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public class CompanyTag
    {
        /// <summary>
        /// Since the key spans Tag, DocumentId, IsSystemTag, CompanyId and DocumentType, the same
        /// text can appear on one document twice, once as a system tag and once not.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [StringLength(255)]
        public string Tag { get; set; }

        [Key]
        [Column(Order = 1)]
        public long DocumentId { get; set; }

        [Key]
        [Column(Order = 2)]
        public bool IsSystemTag { get; set; }

        [Key]
        [Column(Order = 3)]
        public long CompanyId { get; set; }

        [Key]
        [Column(Order = 4)]
        public DocumentTypes DocumentType { get; set; }

        public long? ReferenceDocumentId { get; set; }

        [ForeignKey("CompanyId")]
        public virtual Company Company { get; set; }

    }
}
