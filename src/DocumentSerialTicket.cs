/*
 * Maps one running-number counter row: Id is the key at column order 0; CompanyId, DocumentType,
 * RunningNumberType and RunningNumber are required; and the year, month and day fields are
 * nullable, so a row may leave any of them unset.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data
{
    public class DocumentSerialTicket
    {
        [Key]
        [Column(Order = 0)]
        public long Id { get; set; }
        [Required]
        public long CompanyId { get; set; }
        [Required]
        public DocumentTypes DocumentType { get; set; }
        [Required]
        public RunningNumberType RunningNumberType { get; set; }
        public Nullable<int> RunningNumberYear { get; set; }
        public Nullable<int> RunningNumberMonth { get; set; }
        public Nullable<int> RunningNumberDay { get; set; }
        [Required]
        public long RunningNumber { get; set; }
    }
}
