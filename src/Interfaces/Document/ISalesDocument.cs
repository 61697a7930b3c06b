/*
 * Document part that names the salesperson by optional id and by name.
 */
namespace Dallanix.Data.Interfaces.Document
{
    public interface ISalesDocument
    {
        long? SalesId { get; set; }

        string SalesName { get; set; }
    }
}
