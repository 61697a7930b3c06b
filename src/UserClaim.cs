using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data
{
    /// <summary>
    /// A claim row of a user; UserId is the required link to User.
    /// </summary>
    public class UserClaim
    {
        [Key]
        [Column(Order = 0)]
        public int Id { get; set; }

        public long UserId { get; set; }

        public virtual User User { get; set; }
    }
}
