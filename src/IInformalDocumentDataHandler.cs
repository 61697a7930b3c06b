/*
 * Contract that returns a plain list of entities for one company, optionally filtered by a search
 * query and a user.
 */
using System.Collections.Generic;
using Dallanix.Data.Handlers.Documents;

namespace Dallanix.Data
{
    public interface IInformalDocumentDataHandler<TEntity>
    {
        List<TEntity> GetList(long companyId, DocumentQuery _searchQuery = null, long? userId = null);
    }
}
