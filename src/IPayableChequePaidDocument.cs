/*
 * Payable document that also carries a nullable cheque id.
 */
namespace Dallanix.Data
{
    public interface IPayableChequePaidDocument : IPayableDocument, IDocument
    {
        long? ChequeId { get; set; }
    }
}
