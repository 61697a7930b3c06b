/*
 * Describes one batch-filling record of a company as an attribute-mapped data entity, holding
 * status, claim date, buy and sell totals with VAT, payment details and audit fields. Foreign key
 * attributes tie it to its company, to the users who created and last modified it, and to purchase
 * and invoice collections that point back through a BatchFillingId column on those types.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data
{
    public class BatchFilling
    {
        [Key]
        public long Id { get; set; }

        [Required]
        public long CompanyId { get; set; }

        public BatchFillingStatus Status { get; set; }

        /// <summary>
        /// DefaultValue only records this text as metadata and does not set the property, so an
        /// unassigned ClaimDate holds DateTime.MinValue.
        /// </summary>
        [Required]
        [DefaultValue("CURRENT_TIMESTAMP")]
        public DateTime ClaimDate { get; set; }

        public decimal TotalBuyValue { get; set; }

        public decimal TotalBuyVatValue { get; set; }

        public decimal TotalSellValue { get; set; }

        public decimal TotalSellVatValue { get; set; }

        public decimal BroughtForward { get; set; }

        public decimal Value { get; set; }

        public bool IsDelete { get; set; }

        public long CreatedBy { get; set; }
        public long ModifiedBy { get; set; }

        [Required]
        [DefaultValue("CURRENT_TIMESTAMP")]
        public DateTime CreatedOn { get; set; }

        [Required]
        [DefaultValue("CURRENT_TIMESTAMP")]
        public DateTime ModifiedOn { get; set; }

        /// <summary>
        /// The attribute names CompanyId by string, so renaming that property requires changing
        /// this text too.
        /// </summary>
        [ForeignKey("CompanyId")]
        public virtual Company Company { get; set; }

        [ForeignKey("CreatedBy")]
        public virtual User CreatedByUser { get; set; }

        [ForeignKey("ModifiedBy")]
        public virtual User ModifiedByUser { get; set; }

        /// <summary>
        /// This name refers to a property on Purchase and Invoice, not on this class.
        /// </summary>
        [ForeignKey("BatchFillingId")]
        public virtual ICollection<Purchase> Purchases { get; set; }

        [ForeignKey("BatchFillingId")]
        public virtual ICollection<Invoice> Invoices { get; set; }

        public DateTime? DatePayment { get; set; }
        public decimal? Charge { get; set; }
        public decimal? Collected { get; set; }
        public decimal? Tax { get; set; }
        public string Remarks { get; set; }

        /// <summary>
        /// Maps to the column WithHeld, so the property name can differ from the stored column
        /// name.
        /// </summary>
        [Column("WithHeld")]
        public decimal PaymentWithHeld { get; set; }
        public decimal? RemainingCollected { get; set; }
        public RemainingCollectedType? RemainingCollectedType { get; set; }
        public decimal? DeductionAmount { get; set; }
        public DeductionType? PaymentDeductionType { get; set; }
        public long? BankAccountId { get; set; }
        public string CheckNumber { get; set; }
        public string CheckBankId { get; set; }
        public string TransferBankId { get; set; }
        public string BankAccountNumber { get; set; }
        public DateTime? CheckDatePaid { get; set; }
        public PaymentMethod? MethodPayment { get; set; }
    }
}
