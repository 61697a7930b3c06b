using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data
{
    /// <summary>
    /// A bank from the shared list; BankCode identifies it (for example "KBANK").
    /// </summary>
    public class Bank
    {
        [Key]
        [Column(Order = 0)]
        public int Id { get; set; }

        public string Name { get; set; }

        public string BankCode { get; set; }

        public string CountryCode { get; set; }
    }
}
