/*
 * Entity Framework entity for a supplier invoice record: company, document date and serial, the
 * contact's name, tax id and branch as text, and a reference to another document by id and
 * DocumentTypes value. The reference id has no navigation, so EF enforces no relationship for it.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data
{
    public class SupplierInvoice
    {
        [Key]
        public long Id { get; set; }
        [Required]
        public long CompanyId { get; set; }
        [Required]
        [DefaultValue("CURRENT_TIMESTAMP")]
        public DateTime DocumentDate { get; set; }

        public string DocumentSerial { get; set; }
        /// <summary>
        /// Contact details are copied as text, not linked by key, so later changes to a contact do
        /// not reach saved rows.
        /// </summary>
        public string ContactName { get; set; }
        public string ContactTaxId { get; set; }
        public string ContactBranch { get; set; }
        public bool IsDelete { get; set; }
        public long? GalleryId { get; set; }
        /// <summary>
        /// Non-nullable, so a new instance points at id 0 until set.
        /// </summary>
        public long ReferenceDocumentId { get; set; }
        public DocumentTypes ReferenceDocumentType { get; set; }
        public long CreatedBy { get; set; }
        public long ModifiedBy { get; set; }
        [Required]
        [DefaultValue("CURRENT_TIMESTAMP")]

        public DateTime CreatedOn { get; set; }
        [Required]
        [DefaultValue("CURRENT_TIMESTAMP")]
        public DateTime ModifiedOn { get; set; }

        [ForeignKey("CompanyId")]
        public virtual Company Company { get; set; }

        /// <summary>
        /// Both User navigations name their own key properties, since two links to one type need
        /// explicit pairing.
        /// </summary>
        [ForeignKey("CreatedBy")]
        public virtual User CreatedByUser { get; set; }
        [ForeignKey("ModifiedBy")]
        public virtual User ModifiedByUser { get; set; }
        [ForeignKey("GalleryId")]
        public virtual Gallery Gallery { get; set; }

       
    }
}
