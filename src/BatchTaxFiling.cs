/*
 * Entity Framework entity for one company's batch tax filing: buy and sell totals with their VAT,
 * BroughtForward and Value amounts, payment details and audit users, tied to Company and User rows
 * through foreign-key attributes. It implements IDocument and IGLDocument so it can pass through
 * shared document code. In the IDocument region, only DocumentSerial, ContactId and StatusInt hold
 * values, and only in memory. Every other member there is NotMapped and throws
 * NotImplementedException on get and set. Code handling this type as an IDocument must use only
 * those three members.
 */
using Dallanix.Data.Interfaces.Document;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data
{
    public class BatchTaxFiling : IDocument, IGLDocument
    {
        /// <summary>
        /// An integer key named Id, so under EF's default convention the database generates its
        /// value on insert.
        /// </summary>
        [Key]
        public long Id { get; set; }
        /// <summary>
        /// Required adds no null check on a non-nullable long; this value is the key column for the
        /// Company navigation below.
        /// </summary>
        [Required]
        public long CompanyId { get; set; }
        /// <summary>
        /// Stored as the enum's underlying integer; StatusInt in the IDocument region is a separate
        /// value and never reads this one.
        /// </summary>
        public BatchTaxFilingStatus Status { get; set; }
        /// <summary>
        /// DefaultValue is metadata only and does not assign the property, so a new instance holds
        /// DateTime.MinValue here until code sets it.
        /// </summary>
        [Required]
        [DefaultValue("CURRENT_TIMESTAMP")]
        public DateTime ClaimDate { get; set; }
        /// <summary>
        /// These totals are non-nullable, so a new instance starts at 0 and an unset total cannot
        /// be told apart from a real zero, unlike the nullable payment amounts further down.
        /// </summary>
        public decimal TotalBuyValue { get; set; }
        public decimal TotalBuyVatValue { get; set; }
        public decimal TotalSellValue { get; set; }
        public decimal TotalSellVatValue { get; set; }
        public decimal BroughtForward { get; set; }
        public decimal Value { get; set; }
        public bool IsDelete { get; set; }
        /// <summary>
        /// Non-nullable key values for CreatedByUser and ModifiedByUser, so EF treats both
        /// relationships as required and each row must name a user.
        /// </summary>
        public long CreatedBy { get; set; }
        public long ModifiedBy { get; set; }
        /// <summary>
        /// As with ClaimDate, the attribute does not fill this value; CreatedOn and ModifiedOn must
        /// be set by code before saving.
        /// </summary>
        [Required]
        [DefaultValue("CURRENT_TIMESTAMP")]

        public DateTime CreatedOn { get; set; }
        [Required]
        [DefaultValue("CURRENT_TIMESTAMP")]
        public DateTime ModifiedOn { get; set; }
        /// <summary>
        /// Virtual so EF can lazy-load the company through a proxy; the attribute names CompanyId
        /// as its key property.
        /// </summary>
        [ForeignKey("CompanyId")]
        public virtual Company Company { get; set; }
        
        /// <summary>
        /// Two navigations share the User type, so each names its own key property; without these
        /// attributes EF would pick or add key columns by its own conventions.
        /// </summary>
        [ForeignKey("CreatedBy")]
        public virtual User CreatedByUser { get; set; }
        
        [ForeignKey("ModifiedBy")]
        public virtual User ModifiedByUser { get; set; }
        

        /// <summary>
        /// Nullable, so null is stored as a database NULL rather than DateTime.MinValue.
        /// </summary>
        public DateTime? DatePayment { get; set; }

        /// <summary>
        /// Charge, Collected and Tax are nullable, so null and 0 remain different stored values.
        /// </summary>
        public decimal? Charge { get; set; }

        public decimal? Collected { get; set; }

        public decimal? Tax { get; set; }
        public string Remarks { get; set; }

        /// <summary>
        /// Stored in the column WithHeld rather than one named after the property. Unlike the
        /// amounts around it, it is never null and starts at 0.
        /// </summary>
        [Column("WithHeld")]
        public decimal PaymentWithHeld { get; set; }

        public decimal? RemainingCollected { get; set; }

        /// <summary>
        /// RemainingCollected and RemainingCollectedType are separate nullable columns; nothing in
        /// this class sets one when the other changes.
        /// </summary>
        public RemainingCollectedType? RemainingCollectedType { get; set; }

        public decimal? DeductionAmount { get; set; }

        /// <summary>
        /// Nullable enum paired with DeductionAmount; either can be null on its own.
        /// </summary>
        public DeductionType? PaymentDeductionType { get; set; }

        /// <summary>
        /// This class declares no navigation or ForeignKey attribute for this id or for
        /// PettyCashId, ChequeId, CreditCardId and OtherChannelId, so here each is only a nullable
        /// number.
        /// </summary>
        public long? BankAccountId { get; set; }

        public string CheckNumber { get; set; }

        //บัญชีที่เช็คจ่าย
        public string CheckBankId { get; set; }

        //บัญชีที่โอนจ่าย
        public string TransferBankId { get; set; }

        //เลขที่บัญชี ที่ให้ระบบเก็บเอง
        public string BankAccountNumber { get; set; }

        public DateTime? CheckDatePaid { get; set; }
        /// <summary>
        /// Null when no method is set. Nothing in this class ties a method value to which of the
        /// payment ids below is filled.
        /// </summary>
        public PaymentMethod? MethodPayment { get; set; }
        /// <summary>
        /// Non-nullable int that starts at 0 on a new instance.
        /// </summary>
        public int No { get; set; }
        /// <summary>
        /// Stored as text next to PettyCashId; the class does not keep the two in step.
        /// </summary>
        public string PettyCashName { get; set; }
        public long? PettyCashId { get; set; }

        public long? ChequeId { get; set; }
        public long? CreditCardId { get; set; }
        public long? OtherChannelId { get; set; }

        #region IDocument
        /// <summary>
        /// Holds a value in memory only: NotMapped keeps EF from reading or writing it, so a serial
        /// set here is gone after the entity is reloaded.
        /// </summary>
        [NotMapped]
        public string DocumentSerial { get; set; }

        /// <summary>
        /// NotMapped also keeps EF from calling these throwing accessors while loading or saving
        /// rows; without it, every query on this entity would fail.
        /// </summary>
        [NotMapped]
        public string DocumentId
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Any IDocument code path that reads or sets Approved throws on this type.
        /// </summary>
        [NotMapped]
        public bool Approved
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Throws on access; the mapped dates here are ClaimDate, DatePayment, CheckDatePaid and
        /// the audit timestamps.
        /// </summary>
        [NotMapped]
        public DateTime PublishedOn
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        [NotMapped]
        public DateTime DocumentDate
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Throws on access; no rate is stored, only the VAT totals above.
        /// </summary>
        [NotMapped]
        public int VatRate
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        [NotMapped]
        public DateTime? DueDate
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Throws on access, as does InternalNotes below; Remarks is the only mapped free-text
        /// field here.
        /// </summary>
        [NotMapped]
        public string Name
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        [NotMapped]
        public string InternalNotes
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        [NotMapped]
        public decimal RoundingAdjustment
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        /// <summary>
        /// Gallery and GalleryId both throw, so no gallery link can be read or stored for this
        /// type.
        /// </summary>
        [NotMapped]
        public Gallery Gallery
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        [NotMapped]
        public long? GalleryId
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        /// <summary>
        /// Throws on access, while ContactId below works as an ordinary property.
        /// </summary>
        [NotMapped]
        public Contact Contact
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        /// <summary>
        /// A working auto-property, but NotMapped, so an id set here is never saved.
        /// </summary>
        [NotMapped]
        public long ContactId { get; set; }

        /// <summary>
        /// DocumentReferences, ReferencedToMe, ReferencedByMe and RefDocuments all throw, so
        /// reference lists cannot be attached to this type.
        /// </summary>
        [NotMapped]
        public List<DocumentReference> DocumentReferences
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        [NotMapped]
        public List<DocumentReference> ReferencedToMe
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        [NotMapped]
        public List<DocumentReference> ReferencedByMe
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        [NotMapped]
        public List<Tuple<IDocument, Mongo.IMongoDocument>> RefDocuments
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        /// <summary>
        /// A plain in-memory value, not computed from Status and not persisted; it stays 0 unless
        /// set.
        /// </summary>
        [NotMapped]
        public int StatusInt { get; set; }


        /// <summary>
        /// The inline discount and VAT flags and values in this region all throw on access.
        /// </summary>
        [NotMapped]
        public bool IsInlineDiscount
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        [NotMapped]
        public bool IsInlineVat
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        [NotMapped]
        public decimal? VATValue
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        /// <summary>
        /// Throws on access; the serial prefix is not kept here.
        /// </summary>
        [NotMapped]
        public long? DocumentSerialNoPrefix
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        [NotMapped]
        public decimal InlineVatValue
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        [NotMapped]
        public decimal InlineDiscountValue
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        [NotMapped]
        public bool Published
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        [NotMapped]
        public bool IsVatInclusive
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        /// <summary>
        /// RunningNumberType and RunningModifiedOn both throw on access.
        /// </summary>
        [NotMapped]
        public int RunningNumberType
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        [NotMapped]
        public DateTime? RunningModifiedOn
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        /// <summary>
        /// ExemptAmount, VatableAmount, TotalAfterDiscount and SubTotal all throw; the mapped
        /// totals are the buy and sell fields at the top.
        /// </summary>
        [NotMapped]
        public decimal ExemptAmount
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        [NotMapped]
        public decimal VatableAmount
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        [NotMapped]
        public decimal TotalAfterDiscount
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        [NotMapped]
        public decimal SubTotal
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        [NotMapped]
        public bool IsReCalculate
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        [NotMapped]
        public PartialPaymentMethod? PartialPaymentMethod
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        [NotMapped]
        public decimal? VatAmount
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        [NotMapped]
        public bool IsMigrate
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        /// <summary>
        /// Throws on access; this type keeps no reset link.
        /// </summary>
        [NotMapped]
        public long? ResetTransactionId
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        #endregion

        /// <summary>
        /// DefaultValue(1) is metadata only: a new instance still holds the enum's zero value until
        /// assigned, and that value is what gets saved.
        /// </summary>
        [DefaultValue(1)]
        public RuleCompileStatus RuleCompileStatus { get; set; }
    }
}
