using Dallanix.Data.Interfaces;

namespace Dallanix.Data.Models.DocumentModels
{
    public class DocumentOptions
    {
        /// <summary>
        /// By default, originals and both kinds of copy are rendered, while Invoice, TaxInvoice and
        /// DeliveryInvoice stay false until set.
        /// </summary>
        public DocumentOptions()
        {
            DoOriginal = true;
            DoCopies = true;
            InvoiceCopy = true;
            TaxInvoiceCopy = true;
            IsIncludePaymentDetail = false;
        }

        /// <summary>
        /// Render it as an Invoice
        /// </summary>
        public bool Invoice { get; set; }

        /// <summary>
        /// Render it as an TaxdInvoice
        /// </summary>
        public bool TaxInvoice { get; set; }

        /// <summary>
        /// Duplicate as InvoiceCopy
        /// </summary>
        public bool InvoiceCopy { get; set; }
        
        /// <summary>
        /// Duplicate as TaxInvoiceCopy
        /// </summary>
        public bool TaxInvoiceCopy { get; set; }

        /// <summary>
        /// Render it as a DeliveryInvoice
        /// </summary>
        public bool DeliveryInvoice { get; set; }
        
        /// <summary>
        /// Check if we need to do copies
        /// </summary>
        public bool DoCopies { get; set; }
        
        /// <summary>
        /// Check if we need to do originals
        /// </summary>        
        public bool DoOriginal { get; set; }

        /// <summary>
        /// Show Payment Detail
        /// </summary>        
        public bool IsIncludePaymentDetail { get; set; }

        /// <summary>
        /// The lower-case names form the serialized or bound keys, so renaming them changes what
        /// callers must send.
        /// </summary>
        public string culture { get; set; }
        public long documentId { get; set; }
        public DocumentTypes documentType { get; set; }
        public string urlPrefix { get; set; }
    }
}
