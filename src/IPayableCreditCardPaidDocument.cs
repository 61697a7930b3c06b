/*
 * Payable document that also carries a nullable credit card id.
 */
namespace Dallanix.Data
{
    public interface IPayableCreditCardPaidDocument : IPayableDocument, IDocument
    {
        long? CreditCardId { get; set; }
    }
}
