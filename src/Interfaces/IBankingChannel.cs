/*
 * Banking channel linked to a chart-of-accounts entry by optional id and by object.
 */
namespace Dallanix.Data.Interfaces
{
    public interface IBankingChannel
    {
        long? ChartOfAccountId { get; set; }
        ChartOfAccount ChartOfAccount { get; set; }
    }
}
