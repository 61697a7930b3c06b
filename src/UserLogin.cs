/*
 * Links a user to an external login, keyed by user, provider and provider key, so one user may
 * hold several provider logins.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data
{
    public class UserLogin
    {
        [Key]
        [Column(Order = 0)]
        public long UserId { get; set; }
        [Key]
        [Column(Order = 1)]
        public string LoginProvider { get; set; }
        [Key]
        [Column(Order = 2)]
        public string ProviderKey { get; set; }

        public virtual User User { get; set; }
    }
}
