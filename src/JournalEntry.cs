/*
 * Entity for the gl.JournalEntry table: a dated journal document with status, void and approval
 * audit data, optional contact, gallery and fiscal-year links, and reference fields pointing to a
 * source document. Its book-of-account list is excluded from both Entity Framework mapping and
 * MongoDB serialization, so callers attach it separately.
 */
using Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;


using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;
using MongoDB.Bson.Serialization.Attributes;
using System.Linq;

namespace Dallanix.Data
{
    [Table("JournalEntry", Schema = "gl")]
    public class JournalEntry
    {

        [Key]
        public long Id { get; set; }

        public long CompanyId { get; set; }

        [StringLength(100)]
        public string DocumentSerial { get; set; }

        [Required]
        public DocumentTypes DocumentType { get; set; }

        [Required]
        public JournalEntryStatus Status { get; set; }

        [Required]
        [DefaultValue("CURRENT_TIMESTAMP")]
        public DateTime DocumentDate { get; set; }

        [StringLength(2000)]
        public string Description { get; set; }

        [StringLength(2000)]
        public string DescriptionForeign { get; set; }

        [StringLength(2000)]
        public string VoidDescription { get; set; }

        /// <summary>
        /// JsonIgnore makes Newtonsoft omit CreatedOn and ModifiedOn from JSON output and skip them
        /// on input, so a JSON body cannot set them.
        /// </summary>
        [DefaultValue("CURRENT_TIMESTAMP")]
        [JsonIgnore]
        public DateTime CreatedOn { get; set; }

        [DefaultValue("CURRENT_TIMESTAMP")]
        [JsonIgnore]
        public DateTime ModifiedOn { get; set; }

        /// <summary>
        /// VoidedOn, ApprovedOn and their user ids are nullable, so null leaves them unset; nothing
        /// here ties them to Status.
        /// </summary>
        public DateTime? VoidedOn { get; set; }

        public DateTime? ApprovedOn { get; set; }

        public long? TransactionNo { get; set; }

        public string Note { get; set; }

        public JournalEntryTemplateType TemplateType { get; set; }

        
        public string ContactName { get; set; }

        /// <summary>
        /// The database computes this column, so Entity Framework never writes it and reads it back
        /// after inserts and updates; a value set in code does not persist.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public long? DocumentSerialNoPrefix { get; set; }

        #region Foreign Key
        public long CreatedBy { get; set; }

         public long ModifiedBy { get; set; }

        public long? ApprovedBy { get; set; }

        public long? VoidedBy { get; set; }

      

        public long? GalleryId { get; set; }
        public long? ContactId { get; set; }
        #endregion
        public RunningNumberType? RunningNumberType { get; set; }

        public long? FiscalYearId { get; set; }
        #region Virtual
        [ForeignKey("GalleryId")]
        public virtual Gallery Gallery { get; set; }

        [ForeignKey("CompanyId")]
        public virtual Company Company { get; set; }

        [ForeignKey("ApprovedBy")]
        public virtual User ApprovedByUser { get; set; }


        [ForeignKey("ModifiedBy")]
        public virtual User ModifiedByUser { get; set; }

        [ForeignKey("VoidedBy")]
        public virtual User VoidedByUser { get; set; }

       

        #endregion

        [StringLength(2000)]
        public string Remarks { get; set; }

        [ForeignKey("ContactId")]
        public virtual Contact Contact { get; set; }


        /// <summary>
        /// Unlike the other navigations, FiscalYear is not virtual, so Entity Framework
        /// lazy-loading proxies cannot fill it on access; it has to be included in the query.
        /// </summary>
        [ForeignKey("FiscalYearId")]
        public FiscalYear FiscalYear { get; set; }

        [StringLength(50)]
        public string Reference { get; set; }
        /// <summary>
        /// Reference, ReferenceId and ReferenceDocumentType carry no ForeignKey attribute, so
        /// Entity Framework does not join them to any table.
        /// </summary>
        public long? ReferenceId { get; set; }
        public DocumentTypes? ReferenceDocumentType { get; set; }

        [Required]
        [DefaultValue(false)]
        public bool IsSystemDocument { get; set; }

        public RuleCompileStatus RuleCompileStatus { get; set; }


        #region Entities
        //bookofaccount from Mongodb
        [NotMapped]
        [BsonIgnore]
        public IList<BookOfAccount> BookOfAccounts { get; set; }
        #endregion

    }
}
