using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data
{
    /// <summary>
    /// A bank account of a contact.
    /// </summary>
    public class ContactBankAccount
    {
        [Key]
        [Column(Order = 0)]
        public long Id { get; set; }
    }
}
