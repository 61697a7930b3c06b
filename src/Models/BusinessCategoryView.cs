/*
 * Read model that flattens one business category together with its debit and credit
 * chart-of-account entries, each with category, code and local and foreign names, plus a keyword
 * string, so a single row carries both accounts for that category.
 */
using Dallanix.Data.Models;
using System.ComponentModel.DataAnnotations;

namespace Dallanix.Data.Models
{
    public class BusinessCategoryView
    {
        [Key]
        public int Id { get; set; }        
        public long DebitId { get; set; }
        public ChartOfAccountCategory DebitCategory { get; set; }
        public string DebitCode { get; set; }
        public string DebitNameLocal { get; set; }
        public string DebitNameForeign { get; set; }
        public int? SystemCode { get; set; }
        public long? CategoryId { get; set; }   
        public string CategoryNameLocal { get; set; }
        public string CategoryNameForeign { get; set; }
        public long CreditId { get; set; }
        public ChartOfAccountCategory CreditCategory { get; set; }
        public string CreditCode { get; set; }
        public string CreditNameLocal { get; set; }
        public string CreditNameForeign { get; set; }      
        public string Keywords { get; set; }
    }
}
