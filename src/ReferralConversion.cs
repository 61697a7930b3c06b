/*
 * Counts visits and registrations for each user and referral program. The two-part key allows one
 * row for each such pair.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data
{
    public class ReferralConversion
    {
        [Key]
        [Column(Order = 0)]
        public long UserId { get; set; }
        [Key]
        [Column(Order = 1)]
        public int ReferralProgramId { get; set; }
        public int Visits { get; set; }
        public int Registered { get; set; }

        public virtual ReferralProgram ReferralProgram { get; set; }

        public virtual User User { get; set; }
    }
}
