namespace Dallanix.Data
{
    /// <summary>
    /// A list request for documents. DocumentQueryExtensions.Filter/Sort add the document serial
    /// ordering; as a SimpleQuery it also takes SimpleQueryExtensions.Filter.
    /// </summary>
    public class DocumentQuery : SimpleQuery
    {
    }
}
