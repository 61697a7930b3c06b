/*
 * Result of a document list query: the documents paired with their Mongo JSON, the total count,
 * the current page, a total value and the underlying query.
 */
using Dallanix.Data.Handlers.Documents;
using Dallanix.Data.Models.DocumentModels;
using Dallanix.Data.Mongo;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Dallanix.Data.Interfaces
{
    public interface IDocumentList
    {
        IEnumerable<IDocumentModel<IDocument, IMongoDocument>> List { get; set; }
        int Total { get; set; }
        int CurrentPage { get; set; }
        decimal TotalValue { get; set; }
        IQueryable Query { get; set; }
    }
}
