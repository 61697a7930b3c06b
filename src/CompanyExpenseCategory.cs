/*
 * Join entity linking companies to expense categories under the composite key (CompanyId,
 * ExpenseCategoryId), so each pair is stored once, with navigations to both sides.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data
{
    public class CompanyExpenseCategory
    {
        [Key]
        [Column(Order = 0)]
        public long CompanyId { get; set; }
        [Key]
        [Column(Order = 1)]
        public long ExpenseCategoryId { get; set; }

        public Company Company { get; set; }
        public ExpenseCategory ExpenseCategory { get; set; }
    }
}
