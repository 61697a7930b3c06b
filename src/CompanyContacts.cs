/*
 * Join entity linking companies to contacts under the composite key (CompanyId, ContactId), so
 * each pair is stored once, with navigations to both ends.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data
{
    public class CompanyContacts
    {
        [Key]
        [Column(Order=0)]
        public long CompanyId { get; set; }
        [Key]
        [Column(Order=1)]
        public long ContactId { get; set; }
        public Company Company { get; set; }
        public Contact Contact { get; set; }
    }
}
