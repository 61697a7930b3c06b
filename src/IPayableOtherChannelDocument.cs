/*
 * Payable document that also carries a nullable other-channel id.
 */
namespace Dallanix.Data
{
    public interface IPayableOtherChannelDocument : IPayableDocument, IDocument
    {
        long? OtherChannelId { get; set; }
    }
}
