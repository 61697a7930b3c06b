/*
 * Payable document that names a petty cash fund by text and by nullable id.
 */
namespace Dallanix.Data
{
    public interface IPayablePettyCashDocument : IPayableDocument, IDocument
    {
        string PettyCashName { get; set; }

        long? PettyCashId { get; set; }
    }
}
