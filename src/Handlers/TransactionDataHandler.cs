/*
 * Entity Framework data handler for JournalEntry records behind ITransactionDataHandler, keeping
 * the context cast to InvoicingEntities.
 */
using Dallanix.Data.Interfaces;
using LinqKit;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
namespace Dallanix.Data.Handlers
{
    public class TransactionDataHandler : DataHandler<JournalEntry>, ITransactionDataHandler
    {
        private InvoicingEntities _db;

        public TransactionDataHandler(IObjectContextAdapter db) : base(db)
        {
            _db = (InvoicingEntities)db;
        }
    }
}
