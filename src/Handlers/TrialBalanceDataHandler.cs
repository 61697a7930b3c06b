/*
 * Entity Framework data handler over ChartOfAccount records that keeps the injected context cast
 * to InvoicingEntities.
 */
using LinqKit;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
namespace Dallanix.Data.Handlers
{
    public class TrialBalanceDataHandler : DataHandler<ChartOfAccount>
    {
        private InvoicingEntities _db;

        public TrialBalanceDataHandler(IObjectContextAdapter db) : base(db)
        {
            _db = (InvoicingEntities)db;
        }
    }
}
