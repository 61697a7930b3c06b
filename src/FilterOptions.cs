using LinqKit;

namespace Dallanix.Data
{
    /// <summary>
    /// One filter row. ColumnName is a member name (dotted for a nested member) or the markers
    /// "bracketstart"/"bracketend" that open and close a group; ColumnPredicateOperator joins the
    /// row with And or Or.
    /// </summary>
    public class FilterOptions
    {
        public string ColumnName { get; set; }
        public string ColumnValue { get; set; }
        public PredicateOperator ColumnPredicateOperator { get; set; }
    }
}
