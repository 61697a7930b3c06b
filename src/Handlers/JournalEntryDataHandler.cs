/*
 * Lists a company's journal entries from Entity Framework. The list can be narrowed to one id, a
 * status and a document type, and each entry gets its book-of-account rows from
 * BookOfAccountMongoHandler. Only six columns are queried, and the results become new JournalEntry
 * objects. All books for the listed ids are fetched in one call and matched to entries in memory
 * by JournalEntryId.
 */
using Dallanix.Data.Interfaces;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
namespace Dallanix.Data.Handlers
{
    public class JournalEntryDataHandler : DataHandler<JournalEntry>, IJournalEntryDataHandler
    {
        private InvoicingEntities _db;
        private BookOfAccountMongoHandler _bookOfAccountMongoHandler;

        public JournalEntryDataHandler(IObjectContextAdapter db, BookOfAccountMongoHandler bookOfAccountMongoHandler) : base(db)
        {
            _db = (InvoicingEntities)db;
            _bookOfAccountMongoHandler = bookOfAccountMongoHandler;
        }

        public IList<JournalEntry> GetList(long companyId, JournalEntryStatus? status, long? id, DocumentTypes? documentTypes)
        {
            // An id of null or 0 turns the id filter off, because both map to 0 and the second
            // clause becomes true; any other id keeps only that entry. Deleted entries are always
            // left out.
            var journalEntriesQuery = _db.JournalEntry
                .Where(q => q.CompanyId == companyId && (q.Id == (id.HasValue ? id.Value : 0) || (id.HasValue ? id.Value : 0) == 0))
                .Where(j => j.Status != JournalEntryStatus.Delete);
            // The anonymous projection limits the SQL to these columns, because Entity Framework
            // cannot construct the mapped JournalEntry type inside a query; AsEnumerable below
            // switches to in-memory construction.
            var result = journalEntriesQuery
                .Select(j => new
                {
                    j.Id,
                    j.DocumentSerial,
                    j.DocumentType,
                    j.Description,
                    j.DocumentDate,
                    j.Status
                }).AsQueryable();
            if (status.HasValue)
            {
                var statusValue = (int)status;
                result = result.Where(a => (int)a.Status == statusValue);
            }

            if (documentTypes.HasValue)
            {
                result = result.Where(a => (int)a.DocumentType == (int)documentTypes);
            }

            var journalEntries = result
                .AsEnumerable()
                .Select(x => new JournalEntry
                {
                    Id = x.Id,
                    Description = x.Description,
                    DocumentSerial = x.DocumentSerial,
                    DocumentType = x.DocumentType,
                    DocumentDate = x.DocumentDate,
                    Status = x.Status
                })
                .ToList();

            // When nothing matched, the Mongo lookup is skipped and an empty list is returned.
            if (journalEntries != null && journalEntries.Count > 0)
            {
                // One lookup for all ids instead of one per entry; each entry then receives its
                // books sorted by RowNumber, or an empty list when none match its Id.
                var books = _bookOfAccountMongoHandler.FindBookOfAccount(companyId, journalEntries.Select(j => j.Id).ToArray());
                journalEntries.ForEach(c =>
                {
                    c.BookOfAccounts = books
                    .Where(b => b.JournalEntryId == c.Id)
                    .OrderBy(o => o.RowNumber).ToList();
                });
            }
            return journalEntries;
        }
    }
}
