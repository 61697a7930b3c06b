/*
 * Expense category entity that companies share through link rows, with a helper that resolves a
 * category by name for the current company and creates and links one when none matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dallanix.Data.Interfaces;
using Dallanix.Data.Mongo;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Dallanix.Data;

namespace Dallanix.Data
{
    using System.ComponentModel;

    public class ExpenseCategory : ICategory
    {
        public ExpenseCategory()
        {
        }

        [Key]
        public long Id { get; set; }
        /// <summary>
        /// Validation requires Name and caps it at 255 characters.
        /// </summary>
        [Required, StringLength(255)]
        public string Name { get; set; }
        public string NameForeign { get; set; }
        public bool IsShare { get; set; }
        public bool IsDelete { get; set; }
        public bool IsGLSystem { get; set; }
        public int? SystemCode { get; set; }
        public long? ResetTransactionId { get; set; }
        public int? TaxLife { get; set; }
        public long? ChartOfAccountId { get; set; }
        public long? ChartOfAccountIdCredit { get; set; }
        public long? DepreciationChartOfAccountId { get; set; }
        public long? AccumulatedDepreciationChartOfAccountId { get; set; }
        public bool? DepreciableAsset { get; set; }

        /// <summary>
        /// Both collections hold rows whose ExpenseCategoryId points at this category.
        /// </summary>
        [ForeignKey("ExpenseCategoryId")]
        public virtual ICollection<ExpenseList> ExpenseList { get; set; }
        [ForeignKey("ExpenseCategoryId")]
        public virtual ICollection<CompanyExpenseCategory> CompanyExpenseCategory { get; set; }

        /// <summary>
        /// Acts only on items whose Id is already nonzero and whose Name is non-empty. The resolved
        /// id is written back into _item.Id and the return value is null, so callers read _item
        /// afterwards.
        /// </summary>
        public static ExpenseCategory SaveUpdateItem(ExpenseCategory _item, InvoicingEntities _context, Company _currentCompany)
        {
            Company company = _context.Company.Where(cmp => cmp.Id == _currentCompany.Id).FirstOrDefault();
            if (_item.Id != 0)
            {
                if (_item.Name != null && _item.Name != string.Empty)
                {
                    // Searches only the categories linked to this company, matching
                    // case-insensitively after trimming, so an item named " Fuel" matches a stored
                    // "fuel".
                    ExpenseCategory category = company.CompanyExpenseCategory.Select(s => s.ExpenseCategory)
                            .Where(a => a.Name.ToLower().Trim() == _item.Name.ToLower().Trim()).FirstOrDefault();

                    if (category == null)
                    {
                        ExpenseCategory _e = new ExpenseCategory()
                        {
                            Name = _item.Name
                        };

                        // Saved immediately, linked to the company, so that the database-assigned
                        // id is available below and the next lookup finds the category.
                        _context.ExpenseCategory.Add(_e);
                        company.CompanyExpenseCategory.Add(new CompanyExpenseCategory { CompanyId = company.Id, ExpenseCategory = _e });
                        _context.SaveChanges();

                        // The database-assigned id is copied back, so the caller's item now refers
                        // to the newly created category.
                        _item.Id = _e.Id;
                    }
                    else
                    {
                        // An existing match wins and replaces whatever id the item carried.
                        _item.Id = category.Id;
                    }
                }
            }

            return null;
        }
    }
}
