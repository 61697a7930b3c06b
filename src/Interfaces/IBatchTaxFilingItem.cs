/*
 * Item that may belong to a batch tax filing through a nullable id.
 */
namespace Dallanix.Data.Interfaces
{
    public interface IBatchTaxFilingItem
    {
        long? BatchTaxFilingId { get; set; }
    }
}
