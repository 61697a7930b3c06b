/*
 * Persists one history record of an expense entry, holding the document serials, contact details,
 * expense category and debit account as flat copies beside their ids, plus the amounts. Each
 * record belongs to one ExpenseList through ExpenseListId and can own many AutoKeyHistoryGallery
 * rows, which point back through their nullable AutoKeyHistoryId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data.Models
{
    public class AutoKeyHistory
    {
        [Key]
        public long Id { get; set; }
        public string DocumentName { get; set; }
        public string InvoiceDocumentSerial { get; set; }
        public string ExpenseDocumentSerial { get; set; }   
        public DateTime DocumentDate { get; set; }
        public string ContactNameLocal { get; set; }
        public string ContactNameForeign { get; set; }
        public string ContactAddress { get; set; }
        public string ContactTaxId { get; set; }
        public string ContactBranch { get; set; }
        public long? ExpenseCategoryId { get; set; }
        public string ExpenseCategoryNameForeign { get; set; }
        public string ExpenseCategoryNameLocal { get; set; }
        public string ExpenseDescription { get; set; }
        /// <summary>
        /// The names and codes here are stored as strings next to the ids, so they keep the values
        /// written with the record and do not follow later edits to the accounts or categories.
        /// </summary>
        public ChartOfAccountId? ExpenseSystemCode { get; set; }
        public long? ExpenseDebitId { get; set; }
        public ChartOfAccountCategory ExpenseDebitCategory { get; set; }
        public string ExpenseDebitCode { get; set; }
        
        public int ExpenseCategoryViewType { get; set; }
        public string ExpenseDebitNameLocal { get; set; }
        public string ExpenseDebitNameForeign { get; set; }

        /// <summary>
        /// Not nullable, so every record must reference an ExpenseList; the ForeignKey attribute
        /// below binds this column to that navigation.
        /// </summary>
        public long ExpenseListId { get; set; }
        public decimal ExemptAmount { get; set; }
        public decimal? VatableAmount { get; set; }
        public decimal TotalAfterDiscount { get; set; }
        public decimal Total { get; set; }
        public DateTime? InvoiceDate { get; set; }
        /// <summary>
        /// DefaultValue is metadata only; the property still starts at DateTime's default until
        /// code or the database fills it.
        /// </summary>
        [Required]
        [DefaultValue("CURRENT_TIMESTAMP")]
        public DateTime CreatedOn { get; set; }
        public long CreatedBy { get; set; }
        public long CompanyId { get; set; }       
        
        public virtual ICollection<AutoKeyHistoryGallery> AutoKeyHistoryGallery { get; set; }

        [ForeignKey("ExpenseListId")]
        public ExpenseList ExpenseList { get; set; }
    }
}
