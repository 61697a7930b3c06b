/*
 * Stores one snapshot of a fixed asset's details and depreciation figures, tied to the asset by
 * FixedAssetId and tagged with a FixedAssetUpdateType. The expense category and the debit and
 * credit accounts are copied as ids, codes and local and foreign names, and the amounts are plain
 * decimals with no calculation in this class, so each row keeps the values as they were written.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data.Models
{
    public class DepreciationDetailHistory
    {
        /// <summary>
        /// Column(Order = 0) only sets the key's column position; with a single key column it does
        /// not form a composite key.
        /// </summary>
        [Key]
        [Column(Order = 0)]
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
        public ChartOfAccountId? ExpenseSystemCode { get; set; }
        public long? ExpenseCategoryId { get; set; }
        public string ExpenseCategoryNameLocal { get; set; }
        public string ExpenseCategoryNameForeign { get; set; }
        /// <summary>
        /// The debit and credit sides mirror each other; their ids and category enums are nullable,
        /// so either side can be left unset.
        /// </summary>
        public long? ExpenseDebitId { get; set; }
        public string ExpenseDebitCode { get; set; }
        public string ExpenseDebitNameLocal { get; set; }
        public string ExpenseDebitNameForeign { get; set; }
        public ChartOfAccountCategory? ExpenseDebitCategory { get; set; }
        public long? ExpenseCreditId { get; set; }
        public string ExpenseCreditCode { get; set; }
        public string ExpenseCreditNameLocal { get; set; }
        public string ExpenseCreditNameForeign { get; set; }
        public ChartOfAccountCategory? ExpenseCreditCategory { get; set; }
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
        /// <summary>
        /// The brought-forward flag and the BroughtForward amounts sit beside the current figures;
        /// this class does not add them together, so any total is left to the code that fills the
        /// row.
        /// </summary>
        public bool DepreciationBroughtForward { get; set; }
        public decimal AccumulatedDepreciationBroughtForward { get; set; }
        public decimal AnnualDepreciationAmount { get; set; }
        public DateTime? DepreciationCalculationStartDate { get; set; }
        public decimal AccumulatedDepreciationAmount { get; set; }
        public decimal TotalDepreciationAmount { get; set; }
        public decimal TaxAmount { get; set; }
        public decimal TotalDepreciationAmountBroughtForward { get; set; }
        public decimal TaxAmountBroughtForward { get; set; }

        public string ExpenseItemUUID { get; set; }
        public long? ExpenseId { get; set; }
        public string ExpenseDocumentId { get; set; }
        public long FixedAssetId { get; set; }
        public FixedAssetUpdateType FixedAssetUpdateType { get; set; }
        public long? ResetTransactionId { get; set; }
    }
}
