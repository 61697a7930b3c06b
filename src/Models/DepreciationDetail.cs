/*
 * Stores one asset's line within a depreciation run. DepreciationId ties it to its Depreciation
 * and FixedAssetId to the asset, with no navigation property to either. It keeps its own copies of
 * the asset's classification, expense accounts, purchase figures and depreciation figures rather
 * than reading them through FixedAssetId. It adds brought-forward totals, tax and a day count for
 * the run. Unlike the run and the asset, every member here is a table column.
 */
using System;
using Dallanix.Data.Interfaces.Document;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data.Models
{
    public class DepreciationDetail
    {
        [Key, Column(Order = 0)]
        public long Id { get; set; }
        public long CompanyId { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }
        public long CreatedBy { get; set; }
        public long ModifiedBy { get; set; }
        public bool IsDelete { get; set; }
        public FixedAssetType Type { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string DocumentReference { get; set; }
        /// <summary>
        /// ExpenseSystemCode is typed as a nullable ChartOfAccountId rather than a long, so it is
        /// separate from the numeric ExpenseCategoryId, ExpenseDebitId and ExpenseCreditId links.
        /// </summary>
        public ChartOfAccountId? ExpenseSystemCode { get; set; }
        public long? ExpenseCategoryId { get; set; }
        public string ExpenseCategoryNameLocal { get; set; } // For report locale
        public string ExpenseCategoryNameForeign { get; set; } // For report locale
        public long? ExpenseDebitId { get; set; }
        public string ExpenseDebitCode { get; set; }
        public string ExpenseDebitNameLocal { get; set; }
        public string ExpenseDebitNameForeign { get; set; }
        public ChartOfAccountCategory? ExpenseDebitCategory { get; set; } // For cashFlow
        public long? ExpenseCreditId { get; set; }
        public string ExpenseCreditCode { get; set; }
        public string ExpenseCreditNameLocal { get; set; }
        public string ExpenseCreditNameForeign { get; set; }
        public ChartOfAccountCategory? ExpenseCreditCategory { get; set; } // For cashFlow
        public decimal Quantity { get; set; }
        public string UnitName { get; set; }
        public FixedAssetStatus Status { get; set; }
        public DateTime PurchaseDate { get; set; }
        public DateTime? SellDate { get; set; }
        public DateTime StartDate { get; set; }
        public decimal AssetPurchasePrice { get; set; }
        public bool DepreciableAsset { get; set; }
        public decimal ResidualValue { get; set; }
        public decimal DepreciableAmount { get; set; }
        public decimal TaxLife { get; set; }
        public decimal AnnualDepreciationPercent { get; set; }
        public bool DepreciationBroughtForward { get; set; }
        public decimal AccumulatedDepreciationBroughtForward { get; set; }
        public decimal AnnualDepreciationAmount { get; set; }
        public DateTime? DepreciationCalculationStartDate { get; set; }
        public decimal AccumulatedDepreciationAmount { get; set; }
        public decimal TotalDepreciationAmount { get; set; }
        public decimal TaxAmount { get; set; }
        /// <summary>
        /// These two brought-forward totals exist only on the detail row; FixedAsset has no
        /// matching columns.
        /// </summary>
        public decimal TotalDepreciationAmountBroughtForward { get; set; }
        public decimal TaxAmountBroughtForward { get; set; }
        /// <summary>
        /// The model does not derive Days from StartDate or from the run's BeginDate and EndDate;
        /// whatever fills the row supplies it.
        /// </summary>
        public int Days { get; set; }
        public string ExpenseItemUUID { get; set; }
        public long? ExpenseId { get; set; } // ExpenseId is AccountId
        public string ExpenseDocumentId { get; set; }
        public long DepreciationId { get; set; }
        public long FixedAssetId { get; set; }
        public long? ResetTransactionId { get; set; }
    }
}
