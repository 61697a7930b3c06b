/*
 * Entity Framework row for a culture with its currency code and name; users reference it in two
 * roles.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data
{
    public class Culture
    {
        /// <summary>
        /// Both collections start as empty sets, so users can be added to a new instance without a
        /// null check.
        /// </summary>
        public Culture()
        {
            this.User = new HashSet<User>();
            this.User1 = new HashSet<User>();
        }

        public long Id { get; set; }
        public CultureType CultureCode { get; set; }

        [StringLength(255)]
        public string CultureName { get; set; }

        [StringLength(10)]
        public string CurrencyCode { get; set; }

        [StringLength(255)]
        public string CurrencyName { get; set; }

        /// <summary>
        /// On a collection, ForeignKey names the property on User: User holds users whose
        /// CurrencyForeign points here, and User1 holds those whose CurrencyLocal does.
        /// </summary>
        [ForeignKey("CurrencyForeign")]
        public virtual ICollection<User> User { get; set; }

        [ForeignKey("CurrencyLocal")]
        public virtual ICollection<User> User1 { get; set; }
    }
}
