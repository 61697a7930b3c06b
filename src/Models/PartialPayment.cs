/*
 * Entity for one partial payment against a PushPay record. It holds the amount, an optional fee
 * and date, the method, a reference and masked account, the document it belongs to, audit fields
 * and a soft-delete flag.
 */
namespace Dallanix.Data.Models
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Runtime.Serialization;

    public class PartialPayment
    {
        public long Id { get; set; }
        public long PushPayId { get; set; }
        public decimal Amount { get; set; }
        /// <summary>
        /// Fee and DatePayment are nullable, so a fee that was never recorded stays null rather
        /// than 0.
        /// </summary>
        public decimal? Fee { get; set; }
        public DateTime? DatePayment { get; set; }
        public string Ref { get; set; }
        public string AccountNumberMasking { get; set; }
        public string Note { get; set; }
        public bool IsDelete { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }
        public string TransactionId { get; set; }
        public long CreatedBy { get; set; }
        public string Remarks { get; set; }
        public PaymentMethod Method { get; set; }
        public virtual User User { get; set; }
        public long LastModifiedBy { get; set; }
        public long DocumentId { get; set; }
        public DocumentTypes DocumentType { get; set; }
        public long CompanyId { get ; set; }
        public int Status { get; set; }
        /// <summary>
        /// ForeignKey binds this navigation to PushPayId, and IgnoreDataMember leaves it out of
        /// data-contract serialization.
        /// </summary>
        [ForeignKey("PushPayId")]
        [IgnoreDataMember]
        public virtual PushPay PushPay { get; set; }
    }
}
