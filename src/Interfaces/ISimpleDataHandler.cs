/*
 * Data handler that turns a given queryable into a SimpleList, with an optional search query and
 * paging.
 */
using Dallanix.Data.Models.SimpleModel;
using System.Linq;

namespace Dallanix.Data.Interfaces
{
    public interface ISimpleDataHandler<T> : IDataHandler<T> where T : class
    {
        SimpleList<T> GetList(IQueryable<T> _list, SimpleQuery _searchQuery = null, int? pageNumber = null, int? pageSize = null);
    }
}
