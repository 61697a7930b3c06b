/*
 * Flags batch documents and holds a referenced document's status as a number and as text.
 */
namespace Dallanix.Data.Interfaces.Document
{
    public interface ICumulativeDocument
    {
        bool IsBatchDocument { get; set; }

        int RefDocumentStatus { get; set; }

        string RefDocumentStatusString { get; set; }
    }
}
