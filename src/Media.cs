using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data
{
    /// <summary>
    /// One uploaded file of a gallery. Url holds the stored file name; MediaType is the int value
    /// of MediaTypes.
    /// </summary>
    public class Media
    {
        [Key]
        [Column(Order = 0)]
        public long Id { get; set; }

        public string Url { get; set; }

        public int MediaType { get; set; }

        public string Description { get; set; }

        public bool IsDeleted { get; set; }

        public bool IsDisplay { get; set; }

        public DateTime CreatedOn { get; set; }

        /// <summary>
        /// Foreign key of Gallery.Media. Nullable: removing a file from Gallery.Media detaches it.
        /// </summary>
        public long? GalleryId { get; set; }

        public long CompanyId { get; set; }

        [ForeignKey("CompanyId")]
        public virtual Company Company { get; set; }
    }
}
