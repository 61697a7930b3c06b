/*
 * Journal entry data handler that adds a per-company list filtered by an optional status, id and
 * document type.
 */
using System.Collections.Generic;
using Dallanix.Data.Handlers.Documents;
using Dallanix.Data.Models.Mongo;
using Dallanix.Data.Models.SimpleModel;

namespace Dallanix.Data.Interfaces
{
    public interface IJournalEntryDataHandler : IDataHandler<JournalEntry>
    {
        IList<JournalEntry> GetList(long companyId, JournalEntryStatus? status, long? id, DocumentTypes? documentTypes);
    }
}
