using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Dallanix.Data.Models;

namespace Dallanix.Data
{
    /// <summary>
    /// Old-scheme partial payment of a quotation by a billing note; RefDocumentId is the id of that billing note.
    /// </summary>
    public class QuotationBillingNotePartialPayment : IQuotationOldPartialPayment
    {
        [Key]
        [Column(Order = 0)]
        public long Id { get; set; }

        public long QuotationId { get; set; }

        public long RefDocumentId { get; set; }

        public long CreatedBy { get; set; }

        public DateTime ModifiedOn { get; set; }

        public DateTime PublishedOn { get; set; }

        public decimal Value { get; set; }

        public bool IsDelete { get; set; }

        public string Remarks { get; set; }
    }
}
