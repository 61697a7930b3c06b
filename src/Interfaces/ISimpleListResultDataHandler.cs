/*
 * Contract that lists a company's records as an IDocumentList, with an optional query, user and
 * paging.
 */
using Dallanix.Data.Handlers.Documents;

namespace Dallanix.Data.Interfaces
{
    public interface ISimpleListResultDataHandler
    {
        IDocumentList GetList(long companyId, SimpleQuery _searchQuery = null, long? userId = null, int? pageNumber = null, int? pageSize = null);
    }
}
