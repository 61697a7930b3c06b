/*
 * An entity row whose one mapped column, Id, is its primary key.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data
{
    /// <summary>
    /// A shared-document row.
    /// </summary>
    public class DocumentShare
    {
        [Key]
        [Column(Order = 0)]
        public long Id { get; set; }
    }
}
