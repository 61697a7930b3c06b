/*
 * Records a transfer of an amount between two banking channels of a company, and implements
 * IDocument and IGLDocument so it can be handled like the other documents. Only the id, company,
 * amount, date, payment method, channel ids, transfer type, timestamps, delete flag and rule
 * status are stored; every other member is marked NotMapped and exists to satisfy the document
 * interfaces. NotMapped values live only on the in-memory object, so they are empty after the
 * entity is reloaded and must be filled by the code that uses them.
 */
using Dallanix.Data.Interfaces;
using Dallanix.Data.Interfaces.Document;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data.Models
{
    public class BankTransfer : IDocument, IGLDocument
    {
        [Key]
        public long Id { get; set; }

        [Required]
        public long CompanyId { get; set; }

        public decimal Amount { get; set; }

        public DateTime DocumentDate { get; set; }

        public PaymentMethod MethodPayment { get; set; }

        /// <summary>
        /// Both channel ids are nullable ints that store the two ends of the transfer; the
        /// interface-typed ToBankingChannel and FromBankingChannel below are not mapped, so loading
        /// an entity gives only these ids.
        /// </summary>
        public int? ToBankingChannelId { get; set; }
        public int? FromBankingChannelId { get; set; }

        public BankTransferType BankTransferType { get; set; }
   
        public DateTime CreatedOn { get; set; }

        public DateTime ModifiedOn { get; set; }

        [DefaultValue(false)]
        public bool IsDelete { get; set; }

        /// <summary>
        /// Typed as IBankingChannel, which OtherChannels implements, so either end can be any
        /// implementation of it; the object must be resolved and assigned by the caller.
        /// </summary>
        [NotMapped]
        public IBankingChannel ToBankingChannel { get; set; }

        [NotMapped]
        public IBankingChannel FromBankingChannel { get; set; }

        /// <summary>
        /// DefaultValue does not assign the property; a new instance holds
        /// default(RuleCompileStatus) until code sets it.
        /// </summary>
        [DefaultValue(RuleCompileStatus.Completed)]
        public RuleCompileStatus RuleCompileStatus { get; set; }

        #region GL Doc implementation

        [NotMapped]
        public string DocumentSerial { get; set; }

        [NotMapped]
        public string DocumentId { get; set; }

        [NotMapped]
        public string Remarks { get; set; }

        [NotMapped]
        public bool Approved { get; set; }

        [NotMapped]
        public DateTime PublishedOn { get; set; }

        [NotMapped]
        public int VatRate { get; set; }

        [NotMapped]
        public DateTime? DueDate { get; set; }

        [NotMapped]
        public long CreatedBy { get; set; }

        /// <summary>
        /// Value is separate from the stored Amount; nothing in this class copies one into the
        /// other.
        /// </summary>
        [NotMapped]
        public decimal Value { get; set; }

        [NotMapped]
        public string Name { get; set; }

        [NotMapped]
        public string InternalNotes { get; set; }

        [NotMapped]
        public decimal RoundingAdjustment { get; set; }    

        [NotMapped]
        public Gallery Gallery { get; set; }
        [NotMapped]
        public long? GalleryId { get; set; }

        [NotMapped]
        public Contact Contact { get; set; }

        [NotMapped]
        public long ContactId { get; set; }

        #endregion GLDoc implementation

        [NotMapped]
        public List<DocumentReference> DocumentReferences { get; set; }

        [NotMapped]
        public List<DocumentReference> ReferencedToMe { get; set; }

        [NotMapped]
        public List<DocumentReference> ReferencedByMe { get; set; }

        /// <summary>
        /// Pairs each referenced document with an IMongoDocument; like the reference lists above,
        /// it is not persisted with the transfer.
        /// </summary>
        [NotMapped]
        public List<Tuple<IDocument, Dallanix.Data.Mongo.IMongoDocument>> RefDocuments { get; set; }

        [NotMapped]
        public int StatusInt { get; set; }

        [NotMapped]
        public bool IsInlineDiscount { get; set; }

        [NotMapped]
        public bool IsInlineVat { get; set; }

        [NotMapped]
        public decimal? VATValue { get; set; }

        [NotMapped]
        public long? DocumentSerialNoPrefix { get; set; }

        [NotMapped]
        public decimal? Tax { get; set; }

        [NotMapped]
        public decimal InlineVatValue { get; set; }

        [NotMapped]
        public decimal InlineDiscountValue { get; set; }

        [NotMapped]
        public bool Published { get; set; }

        [NotMapped]
        public bool IsVatInclusive { get; set; }

        [NotMapped]
        public int RunningNumberType { get; set; }

        [NotMapped]
        public DateTime? RunningModifiedOn { get; set; }

        [NotMapped]
        public decimal ExemptAmount { get; set; }

        [NotMapped]
        public decimal VatableAmount { get; set; }

        [NotMapped]
        public decimal TotalAfterDiscount { get; set; }

        [NotMapped]
        public decimal SubTotal { get; set; }

        [NotMapped]
        public bool IsReCalculate { get; set; }
        [NotMapped]
        public PartialPaymentMethod? PartialPaymentMethod { get; set; }
        [NotMapped]
        public decimal? VatAmount { get; set; }
        [NotMapped]
        public bool IsMigrate { get; set; }

        [NotMapped]
        public long? ResetTransactionId { get; set; }

    }
}
