/*
 * Stores one permission string for each company, user and application. The three keys together
 * form a composite primary key, so each triple has at most one row.
 */
using System;
using System.ComponentModel.DataAnnotations;

using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data
{
    public  class CompanyUserPermission
    {
        #region Entries
        [Key]
        [Column(Order = 0)]
        public long CompanyId { get; set; }
        [Key]
        [Column(Order = 1)]
        public long UserId { get; set; }
        [Key]
        [Column(Order = 2)]
        public ApplicationId ApplicationId { get; set; }

        public string Permission { get; set; }
        #endregion
    }
}
