/*
 * Entity Framework entity for one reset transaction record of a company: its date, user, status
 * and type, plus a DocumentsType string whose format this class leaves open.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data
{
    public class ResetTransaction
	{
		[Key]
		
		public long Id { get; set; }
        [Required]
        public long CompanyId { get; set; }
        /// <summary>
        /// Required, but a non-nullable DateTime is never null, so an unset value still saves as
        /// DateTime.MinValue.
        /// </summary>
        [Required]
        public DateTime TransactionDate { get; set; }
        public long UserId { get; set; }
        public ResetStatus Status { get; set; }
        public ResetType Type { get; set; }
        public string DocumentsType { get; set; }
    }
}
