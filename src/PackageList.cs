using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data
{
    /// <summary>
    /// A subscription package; company memberships (CompanyUser) point at it through PackageId.
    /// </summary>
    public class PackageList
    {
        [Key]
        [Column(Order = 0)]
        public int Id { get; set; }

        public string PackageName { get; set; }

        public virtual ICollection<CompanyUser> CompanyUser { get; set; }
    }
}
