/*
 * Maps a view row through Entity Framework, keyed on Id, for documents that carry Value,
 * Collected, Outstanding and WithHeld amounts, VAT and rounding settings, contact details copied
 * onto the row, and payment method details. It implements IDocument and IPayableDocument, so
 * shared document and payment code can handle these rows. Columns without NotMapped come from the
 * view. Properties marked NotMapped are not queried or saved, and callers fill them in memory with
 * references, deductions and calculated totals. OverDue is computed from DueDate and local today
 * each time it is read.
 */
using Dallanix.Data.Models;
using Dallanix.Data.Interfaces.MongoDocument;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Dallanix.Data.Models
{
    [Serializable]
    [DataContract]
    public class OutstandingPaymentsView : IDocument, IPayableDocument
    {
        /// <summary>
        /// Key and Column(Order = 0) make Id the entity key and place it first in any composite key
        /// order.
        /// </summary>
        [Key, Column(Order = 0)]
        public long Id { get; set; }
        public long CompanyId { get; set; }
        public int Status { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }
        public bool Published { get; set; }
        public bool Approved { get; set; }
        public string DocumentId { get; set; }
        public string DocumentSerial { get; set; }
        public long ContactId { get; set; }
        public long CreatedBy { get; set; }
        public decimal Value { get; set; }
        public decimal Collected { get; set; }
        public decimal Outstanding { get; set; }
        public string Name { get; set; }
        public decimal WithHeld { get; set; }
        public string Remarks { get; set; }
        public DateTime? DueDate { get; set; }
        public decimal? Tax { get; set; }
        public int VatRate { get; set; }
        public DateTime PublishedOn { get; set; }
        public bool IsDelete { get; set; }
        public string InternalNotes { get; set; }
        public long? GalleryId { get; set; }
        public bool IsVatInclusive { get; set; }
        public decimal RoundingAdjustment { get; set; }
        public DateTime DocumentDate { get; set; }
        public long? DocumentSerialNoPrefix { get; set; }
        public bool IsInlineVat { get; set; }
        public bool IsInlineDiscount { get; set; }
        public decimal? VATValue { get; set; }
        #region Contact
        /// <summary>
        /// Contact name, tax id, branch and email are held on the row itself, apart from the
        /// Contact navigation.
        /// </summary>
        public string NameLocal { get; set; }
        public string CompanyTaxid { get; set; }
        public string Branch { get; set; }
        public string Email { get; set; }
        #endregion
        public int DocumentTypes { get; set; }
        public decimal InlineVatValue { get; set; }
        public decimal InlineDiscountValue { get; set; }
        public string Reference { get; set; }
        /// <summary>
        /// Contact and Gallery are not virtual, so Entity Framework loads them only when they are
        /// included or already tracked. GalleryId is nullable, so Gallery can be missing.
        /// </summary>
        public Contact Contact { get; set; }
        public Gallery Gallery { get; set; }
        public int? Withholding { get; set; }
        public decimal? Charge { get; set; }
        public DateTime? DatePayment { get; set; }
        public string CheckNumber { get; set; }
        public string CheckBankId { get; set; }
        /// <summary>
        /// The payment method and the cheque and transfer details are all optional and stay null
        /// when no payment data is present.
        /// </summary>
        public PaymentMethod? MethodPayment { get; set; }
        public DateTime? CheckDatePaid { get; set; }
        public string TransferBankId { get; set; }
        public string BankAccountNumber { get; set; }

        /// <summary>
        /// Only the date parts are compared, using local time. A due date of today yields false,
        /// and the day after it yields true. Without a DueDate the result is false.
        /// </summary>
        public bool OverDue
        {
            get
            {
                if (DueDate.HasValue)
                    return DueDate.Value.Date < DateTime.Now.Date;
                return false;
            }
        }

        /// <summary>
        /// Reference lists are NotMapped, so a loaded row has null here until code sets them.
        /// </summary>
        [NotMapped]
        public List<DocumentReference> DocumentReferences { get; set; }
        [NotMapped]
        public List<DocumentReference> ReferencedToMe { get; set; }
        [NotMapped]
        public List<DocumentReference> ReferencedByMe { get; set; }
        /// <summary>
        /// Each tuple links a relational document to its MongoDB counterpart.
        /// </summary>
        [NotMapped]
        public List<Tuple<IDocument, Data.Mongo.IMongoDocument>> RefDocuments { get; set; }

        /// <summary>
        /// Returns Status as an int for interface callers, and is not stored.
        /// </summary>
        [NotMapped]
        public int StatusInt { get { return Status; } }

        [NotMapped]
        public int RunningNumberType { get; set; }

        [NotMapped, DefaultValue("0")]
        public bool Reconciled { get; set; }

        /// <summary>
        /// DefaultValue(0) does not initialise the property, and it starts at zero only through the
        /// decimal default.
        /// </summary>
        [NotMapped]
        [DefaultValue(0)]
        public decimal PaymentWithHeld { get; set; }

        [NotMapped]
        public long? BankAccountId { get; set; }

        /// <summary>
        /// In this class RemainingCollected and RemainingCollectedType are NotMapped, so they are
        /// never filled from the view and must be set in code.
        /// </summary>
        [NotMapped]
        public decimal? RemainingCollected { get; set; }

        [NotMapped]
        public RemainingCollectedType? RemainingCollectedType { get; set; }

        /// <summary>
        /// The deduction, VAT breakdown, subtotal, recalculation, migration and reset properties
        /// below are all NotMapped working values with no stored column.
        /// </summary>
        [NotMapped]
        public decimal? DeductionAmount { get; set; }

        [NotMapped]
        public DeductionType? PaymentDeductionType { get; set; }

        [NotMapped]
        public DeductionType? DocumentDeductionType { get; set; }

        [NotMapped]
        public DateTime? RunningModifiedOn { get; set; }

        [NotMapped]
        public decimal ExemptAmount { get; set; }

        [NotMapped]
        public decimal VatableAmount { get; set; }

        [NotMapped]
        public decimal TotalAfterDiscount { get; set; }

        [NotMapped]
        public int RefDocumentStatus { get; set; }

        [NotMapped]
        public string RefDocumentStatusString { get; set; }

        [NotMapped]
        public decimal SubTotal { get; set; }

        [NotMapped]
        public bool IsReCalculate{ get; set; }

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
