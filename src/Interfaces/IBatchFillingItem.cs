/*
 * Exposes a nullable batch-filling link, so items may exist without a batch.
 */
using Dallanix.Data;

namespace Dallanix.Data.Interfaces
{
    public interface IBatchFillingItem
    {
        long? BatchFillingId { get; set; }
    }
}
