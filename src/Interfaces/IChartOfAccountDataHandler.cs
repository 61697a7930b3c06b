/*
 * Chart-of-accounts data handler that adds a per-company list with an optional page number and
 * page size.
 */
using System.Collections.Generic;

namespace Dallanix.Data.Interfaces
{
    public interface IChartOfAccountDataHandler : IDataHandler<ChartOfAccount>
    {
        IList<ChartOfAccount> GetList(long companyId, int? pageNumber = null, int? pageSize = null);
    }
}
