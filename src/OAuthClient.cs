/*
 * Entity for a registered OAuth client with its secret, allowed origin, scope, refresh-token
 * lifetime and active flag. Id is the primary key by Entity Framework naming convention, since it
 * carries no Key attribute.
 */
using System.ComponentModel.DataAnnotations;

using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data
{
    public  class OAuthClient
    {
        [StringLength(255)]
        public string Id { get; set; }

        [Required]
        public string Secret { get; set; }

        [Required]
        [StringLength(100)]
        public string Name { get; set; }

        public int ApplicationType { get; set; }

        public bool Active { get; set; }

        public int RefreshTokenLifeTime { get; set; }

        [Required]
        public string AllowedOrigin { get; set; }

        [Required]
        public string Scope { get; set; }
    }
}
