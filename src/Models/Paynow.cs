/*
 * Stores a Paynow record for one document, identified by DocumentId and DocumentTypes within a
 * company, with a hash key, a status, an expiry time, and active and deleted flags.
 */
using System;

namespace Dallanix.Data.Models

{
    public class Paynow
    {
        /// <summary>
        /// With no Key attribute, EF picks Id as the primary key by its naming convention.
        /// </summary>
        public long Id { get; set; }
        public long DocumentId { get; set; }
        public DocumentTypes DocumentTypes { get; set; }
        public long CompanyId { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }
        public string HashKey { get; set; }
        public PaynowStatus Status { get; set; }
        public DateTime Expires { get; set; }
        public bool IsActive { get; set; }
        public bool IsDelete { get; set; }

    }
}
