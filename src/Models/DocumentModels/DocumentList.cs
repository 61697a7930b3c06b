/*
 * Holds one page of document models together with the total count, a summed value and the query
 * the page came from. CurrentPage starts at 1 unless a caller sets it.
 */
using Dallanix.Data.Interfaces;
using Dallanix.Data.Mongo;
using MongoDB.Bson;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Dallanix.Data.Models.DocumentModels
{
    public class DocumentList : IDocumentList
    {
        public DocumentList() { CurrentPage = 1; }
        public IEnumerable<IDocumentModel<IDocument, IMongoDocument>> List { get; set; }
        public int Total { get; set; }
        public int CurrentPage { get; set; }
        public decimal TotalValue { get; set; }
        public IQueryable Query { get; set; }
    }
}
