/*
 * Record of a partial payment on a quotation: the quotation, the referenced document, the creator,
 * timestamps, the amount, a delete flag and remarks.
 */
using System;
using Dallanix.Data.Interfaces.Document;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dallanix.Data.Models
{
    public interface IQuotationOldPartialPayment
    {
        long Id { get; set; }

        long QuotationId { get; set; }

        long RefDocumentId { get; set; }

        long CreatedBy { get; set; }

        DateTime ModifiedOn { get; set; }

        DateTime PublishedOn { get; set; }

        decimal Value { get; set; }
        
        bool IsDelete { get; set; }

        string Remarks { get; set; }
    }
}
