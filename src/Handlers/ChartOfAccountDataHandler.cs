/*
 * Reads one company's chart of accounts through the base handler's query, leaving out deleted
 * entries and folders, and returns them highest code first, either as a single page or in full.
 */
using Dallanix.Data.Interfaces;
using MongoDB.Bson;
using MongoDB.Driver;
using MongoDB.Driver.Core;
using MongoDB.Driver.Core.Clusters;
using MongoDB.Driver.Core.Configuration;
using MongoDB.Driver.Core.Connections;
using MongoDB.Driver.Linq;
using PagedList;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using MongoDB.Driver.GridFS;

namespace Dallanix.Data.Handlers
{
    public class ChartOfAccountDataHandler : DataHandler<ChartOfAccount>, IChartOfAccountDataHandler
    {
        public ChartOfAccountDataHandler(IObjectContextAdapter db) : base(db) { }

        public IList<ChartOfAccount> GetList(long companyId, int? pageNumber = null, int? pageSize = null)
        {
            var chartOfAccountsQuery = GetQuery(c => c.CompanyId == companyId && !c.IsDelete && !c.IsFolder);
            // Entity Framework needs an ordering before the Skip that paging performs, and a fixed
            // order keeps pages stable between calls.
            chartOfAccountsQuery = chartOfAccountsQuery.OrderByDescending(c => c.Code);

            // Paging happens only when both pageNumber and pageSize are given, and PagedList
            // counts pages from 1; with pageNumber 2 and pageSize 10 the result is the 11th to
            // 20th accounts. If either value is null, the whole filtered list is loaded.
            var pagedListCharOfAccounts = pageNumber.HasValue
                                          && pageSize.HasValue ? chartOfAccountsQuery.ToPagedList(pageNumber.Value, pageSize.Value) : (IEnumerable<ChartOfAccount>)chartOfAccountsQuery.ToList();
            return pagedListCharOfAccounts.ToList();
        }
    }
}
