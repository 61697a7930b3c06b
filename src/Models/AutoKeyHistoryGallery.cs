/*
 * Stores one gallery entry that may link to an AutoKeyHistory record through a nullable foreign
 * key, with a soft-delete flag, ordering number, status and tags.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data.Models
{
    public class AutoKeyHistoryGallery
    {
        [Key]
        public long Id { get; set; }
        public string Name { get; set; }
        public bool IsParent { get; set; }
        /// <summary>
        /// ParentId is not nullable, so an entry with no parent still carries a value, 0 unless
        /// set.
        /// </summary>
        public long ParentId { get; set; }
        public long? AutoKeyHistoryId { get; set; }
        [Required]
        [DefaultValue("CURRENT_TIMESTAMP")]
        public DateTime CreatedOn { get; set; }
        public long CreatedBy { get; set; }
        public long CompanyId { get; set; }

        public bool IsDeleted { get; set; }
        public Platform PlatformId { get; set; }
        public string Description { get; set; }

        public int? No { get; set; }
        public int Status { get; set; }

        public string Tags { get; set; }
        /// <summary>
        /// Computed: the database produces this value and EF reads it back after saving, so values
        /// assigned in code are not written.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public string Guid { get; set; }
        public DateTime ModifiedOn { get; set; }

        [ForeignKey("AutoKeyHistoryId")]
        public virtual AutoKeyHistory AutoKeyHistory { get; set; }
    }
}
