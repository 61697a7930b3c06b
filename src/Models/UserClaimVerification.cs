/*
 * Stores one phone verification attempt for a user within a company and app, holding the number, a
 * key, a short reference id and code, a reason, status values, audit times and a soft-delete flag.
 * Validation attributes require AppId and PhoneNumber and cap text lengths.
 */
using Dallanix.Data.Models;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data.Models
{
    public class UserClaimVerification
    {
        public long Id { get; set; }

        public long UserId { get; set; }

        public long CompanyId { get; set; }
        
        [Required]
        public string AppId { get; set; }

        [StringLength(50)]
        public string PhoneNumberRef { get; set; }

        [Required]
        [StringLength(50)]
        public string PhoneNumber { get; set; }

        [StringLength(50)]
        public string VerificationKey { get; set; }

        public DateTime CreatedOn { get; set; }

        public DateTime ModifiedOn { get; set; }

        public bool IsDelete { get; set; }

        [StringLength(50)]
        public string VerifyReason { get; set; }

        /// <summary>
        /// StringLength limits RefId to 4 characters and RefCode to 6 when validated.
        /// </summary>
        [StringLength(4)]
        public string RefId { get; set; }

        [StringLength(6)]
        public string RefCode { get; set; }

        public int Status { get; set; }

        /// <summary>
        /// VerifyStatus is nullable and separate from Status, which always holds an int.
        /// </summary>
        public int? VerifyStatus { get; set; }

        public virtual Company Company { get; set; }

        public virtual User User { get; set; }
    }
}
