/*
 * Entity Framework data handler for BookOfAccount records, built on the generic base handler with
 * an InvoicingEntities context and a ChartOfAccountDataHandler.
 */
using Dallanix.Data.Interfaces;
using LinqKit;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace Dallanix.Data.Handlers
{
    public class BookOfAccountDataHandler : DataHandler<BookOfAccount>, IBookOfAccountDataHandler
    {
        private InvoicingEntities _db;
        private ChartOfAccountDataHandler _chartOfAccountHandler;
        public BookOfAccountDataHandler(IObjectContextAdapter db, ChartOfAccountDataHandler chartOfAccountHandler) : base(db)
        {
            // The cast throws InvalidCastException if the adapter passed in is not an
            // InvoicingEntities context.
            _db = (InvoicingEntities)db;
            _chartOfAccountHandler = chartOfAccountHandler;
        }

    }
}
