/*
 * Describes a named role with its permission values and links it to the company-user records that
 * use it.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Dallanix.Data
{
    public class Role
    {
        /// <summary>
        /// JsonIgnore keeps Id and the other marked members out of Json.NET output, so a serialized
        /// role carries only its name and permission fields.
        /// </summary>
        [JsonIgnore]
        public long Id { get; set; }
        [Required]
        [StringLength(255)]
        public string Name { get; set; }
        public long Permission { get; set; }
        public string PermissionAdvance { get; set; }
        public string PermissionPayroll { get; set; }
        public string PermissionAutoKey { get; set; }
        public string PermissionConnect { get; set; }
        [JsonIgnore]
        public bool IsShare { get; set; }
        [JsonIgnore]
        [StringLength(255)]
        public string NormalizedName { get; set; }
        [JsonIgnore]
        public string ConcurrencyStamp { get; set; }

        [JsonIgnore]
        public virtual ICollection<CompanyUser> CompanyUser { get; set; }
    }
}
