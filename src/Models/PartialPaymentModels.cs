/*
 * Plain models with lower-case property names that describe a document's partial-payment
 * breakdown. A shared base holds the id, serial, value, discount, modified time as text, and
 * product lines. The quotation variant nests lists of billing-note and invoice entries along with
 * a payment flag and a status string.
 */
using Dallanix.Data.Models;
using System.Collections.Generic;

namespace Dallanix.Data.Models
{
    public class DocumentPartialPaymentModel
    {
        public string documentId { get; set; }
        public string documentSerial { get; set; }
        public decimal value { get; set; }
        public decimal discountPercentage { get; set; }
        public decimal discountValue { get; set; }
        /// <summary>
        /// modifiedOn is a string, so any parsing or comparison of it happens outside these models.
        /// </summary>
        public string modifiedOn { get; set; }
        public List<ProductItemPartial> productItems { get; set; }
    }

    public class QuotationPayment : DocumentPartialPaymentModel
    {
        public List<BillingNotePayment> billingNotes { get; set; }
        public List<InvoicePayment> invoices { get; set; }
        public bool paymentStatus { get; set; }
        public string status { get; set; }
    }
    public class BillingNotePayment : DocumentPartialPaymentModel
    {

    }
    public class InvoicePayment : DocumentPartialPaymentModel
    {
    }

    public class ProductItemPartial
    {
        public string id { get; set; }
        public string barcode { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public decimal pricePerUnit { get; set; }
        public decimal quantity { get; set; }
        /// <summary>
        /// Computed on each read with no rounding and never stored. For example, 12.50 per unit
        /// times 3 gives 37.50.
        /// </summary>
        public decimal total
        {
            get
            {
                return pricePerUnit * quantity;
            }
        }
    }

}
