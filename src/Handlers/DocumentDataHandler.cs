/*
 * Builds company-scoped Entity Framework queries over document entities of type T and saves
 * inserts or updates of them. Each list method starts from GetQuery with a company filter,
 * narrowed by an id set or a creator when given. It then adds soft-delete and receipt rules that
 * depend on which column names the search filters mention, and applies the search query's own
 * filter. Finally it counts the result, optionally pages it with PagedList and wraps every entity
 * in a DocumentModel. The id-based overloads change the DocumentQuery they receive, so callers see
 * a reset Range and, in GetList and GetListAsync, fewer filters after the call.
 * GetDocumentQueryable returns the query without running it.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Dallanix.Data.Extensions;
using Dallanix.Data.Handlers.Documents;
using Dallanix.Data.Interfaces;
using Dallanix.Data.Models.DocumentModels;
using PagedList;


namespace Dallanix.Data.Handlers
{
    /// <summary>
    /// Works for any class implementing IDocument; all queries rely on the CompanyId, Id, IsDelete,
    /// CreatedBy and ResetTransactionId members those entities expose.
    /// </summary>
    public class DocumentDataHandler<T> : DataHandler<T>, IDocumentDataHandler<T>where T : class, IDocument
    {
        /// <summary>
        /// The adapter is handed to the base handler, which supplies Context() and GetQuery used
        /// below.
        /// </summary>
        public DocumentDataHandler(IObjectContextAdapter db) : base(db) { }
        /// <summary>
        /// All items are tracked in one context and written by a single SaveChanges call, so they
        /// commit together. The returned count is what Entity Framework reports as written, which
        /// can differ from items.Length when related entities are also written.
        /// </summary>
        public int SaveDocument(CreateUpdateMode _mode, params T[] items)
        {
            // Context() must return an InvoicingEntities instance, otherwise this cast throws
            // InvalidCastException.
            var db = (InvoicingEntities)Context();
            var rowAffected = 0;

            foreach (var item in items)
            {
                // Any mode other than Insert is handled as an update.
                if (_mode == CreateUpdateMode.Insert)
                {
                    // Create
                    db.Set<T>().Add(item);
                }
                else
                {
                    // Update
                    db.Entry(item);
                    // Setting Modified attaches a detached entity and marks every scalar property
                    // as changed, so the whole row is written.
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                }
            }

            try
            {
                // With an empty items array and no other pending changes in the context, nothing
                // is written and 0 is returned.
                rowAffected = db.SaveChanges();
            }
            catch (Exception e)
            {
                throw e;
            }
            
            return rowAffected;
        }

        /// <summary>
        /// This overload never adds the IsDelete == false rule, so soft-deleted documents whose ids
        /// are listed are still returned.
        /// </summary>
        public IDocumentList GetList(Company currentCompany, long[] id, DocumentQuery _searchQuery = null, int? pageNumber = null, int? pageSize = null)
        {

            // Contact, Gallery and Gallery.Media are eagerly loaded; an empty id array yields no
            // rows.
            var query = GetQuery(doc => doc.CompanyId == currentCompany.Id && id.Contains(doc.Id), nav => nav.Contact , g => g.Gallery, m => m.Gallery.Media);
            // Column names are lowercased before comparing, so "IsDelete" and "ISDELETE" both
            // count as a filter on isdelete.
            var hasIsDelete = _searchQuery != null && _searchQuery.Filter != null
                && _searchQuery.Filter.Where(c => c.ColumnName.ToLower() == "isdelete").Count() > 0;

            var type = typeof(T);
            // Only for receipts, and only when the caller filters on isdelete, documents with a
            // ResetTransactionId are excluded.
            if (hasIsDelete && type == typeof(Receipt))
            {
               query = query.Where(doc => doc.ResetTransactionId == null);
            }


            if (_searchQuery != null)
            {
                //Reset Skip
                _searchQuery.Range = 0; 

                // Remove Query DocumentSerial and Contact.NameLocal
                if (_searchQuery.Filter != null)
                {
                    // A new list replaces the filters, dropping serial, contact local name and
                    // name criteria in any letter case; the caller's query keeps the shortened
                    // list.
                    _searchQuery.Filter = _searchQuery.Filter.Where(
                        c => c.ColumnName.ToLower() != "documentserial"
                        && c.ColumnName.ToLower() != "contact.namelocal"
                        && c.ColumnName.ToLower() != "name").ToList();
                }
                
                // The date comes from T and the company preferences and is passed through to the
                // filter.
                DateTime? takeModifiedOn = typeof(T).GetRunningModifiedOn(currentCompany.CompanyPreferences);

                query = _searchQuery.Filter(query, takeModifiedOn);
            }

            // Total counts the whole filtered query before paging: with 45 matches and pageSize
            // 20, Total is 45 while page 3 holds 5 items.
            var list = new DocumentList
            {
                Query = query,
                Total = query.Count()
            };

            // CurrentPage is 1 when no page is given, even though the list then holds every row.
            list.CurrentPage = (pageNumber.HasValue) ? pageNumber.Value : 1; 

            IEnumerable<T> paginatedList;

            // Both values are needed for paging; if only one is supplied, every matching row is
            // loaded.
            if (pageNumber.HasValue && pageSize.HasValue)
            {
                // PagedList page numbers start at 1.
                paginatedList = query.ToPagedList(pageNumber.Value, pageSize.Value);
            }
            else
            {
                paginatedList = query.ToList();
            }

            // Each entity becomes the Current member of a DocumentModel; no other member of the
            // model is set here.
            var mapper = new List<DocumentModel<IDocument, Dallanix.Data.Mongo.IMongoDocument>>();
            mapper.AddRange(paginatedList.Select(a =>
                new DocumentModel<IDocument, Dallanix.Data.Mongo.IMongoDocument>()
                {
                    Current = a
                }));

            list.List = mapper;

            return list;


        }

        /// <summary>
        /// Company-wide overload that, unlike the id overload, leaves the caller's DocumentQuery
        /// unchanged.
        /// </summary>
        public IDocumentList GetList(Company currentCompany, DocumentQuery _searchQuery = null, long? userId = null, int? pageNumber = null, int? pageSize = null)
        {

            var query = GetQuery(doc => doc.CompanyId == currentCompany.Id, nav => nav.Contact, g => g.Gallery, m => m.Gallery.Media);
            if (userId.HasValue)
            {
                // Restricts results to documents created by the given user.
                query = query.Where(doc => doc.CreatedBy == userId);
            }

            var hasIsDelete = _searchQuery != null && _searchQuery.Filter != null
                && _searchQuery.Filter.Where(c => c.ColumnName.ToLower() == "isdelete").Count() > 0;
            var hasId = _searchQuery != null && _searchQuery.Filter != null
                && _searchQuery.Filter.Where(c => c.ColumnName.ToLower() == "id").Count() > 0;

            // Deleted documents are hidden by default; a filter on either isdelete or id turns
            // that off, so filtering by id can return deleted documents.
            if (!hasIsDelete && !hasId)
            {
                query = query.Where(doc => doc.IsDelete == false);
            }

            var type = typeof(T);
            // Same receipt rule as the id overload, applied after the soft-delete decision.
            if (hasIsDelete && type == typeof(Receipt))
            {
                query = query.Where(doc => doc.ResetTransactionId == null);
            }


            if (_searchQuery != null)
            {
                DateTime? takeModifiedOn = typeof(T).GetRunningModifiedOn(currentCompany.CompanyPreferences);
                query = _searchQuery.Filter(query, takeModifiedOn);
            }

            var list = new DocumentList
            {
                Query = query,
                Total = query.Count()
            };

            list.CurrentPage = (pageNumber.HasValue) ? pageNumber.Value : 1;

            IEnumerable<T> paginatedList;

            if (pageNumber.HasValue && pageSize.HasValue)
            {
                paginatedList = query.ToPagedList(pageNumber.Value, pageSize.Value);
            }
            else
            {
                paginatedList = query.ToList();
            }

            var mapper = new List<DocumentModel<IDocument, Dallanix.Data.Mongo.IMongoDocument>>();
            mapper.AddRange(paginatedList.Select(a =>
                new DocumentModel<IDocument, Dallanix.Data.Mongo.IMongoDocument>()
                {
                    Current = a
                }));

            list.List = mapper;

            return list;


        }

        /// <summary>
        /// Async form of the id overload, with the same changes to _searchQuery.
        /// </summary>
        public async Task<IDocumentList> GetListAsync(
            CancellationToken ct,
            Company currentCompany,
            long[] id,
            DocumentQuery _searchQuery = null, 
            int? pageNumber = null,
            int? pageSize = null)
        {

            var query = GetQuery(doc => doc.CompanyId == currentCompany.Id && id.Contains(doc.Id), nav => nav.Contact, g => g.Gallery, m => m.Gallery.Media);
            var hasIsDelete = _searchQuery != null && _searchQuery.Filter != null
                && _searchQuery.Filter.Where(c => c.ColumnName.ToLower() == "isdelete").Count() > 0;

            var type = typeof(T);

            if (hasIsDelete && type == typeof(Receipt))
            {
                query = query.Where(doc => doc.ResetTransactionId == null);
            }

            if (_searchQuery != null)
            {
                //Reset Skip
                _searchQuery.Range = 0;

                // Remove Query DocumentSerial and Contact.NameLocal
                if (_searchQuery.Filter != null)
                {
                    _searchQuery.Filter = _searchQuery.Filter.Where(
                        c => c.ColumnName.ToLower() != "documentserial"
                        && c.ColumnName.ToLower() != "contact.namelocal"
                        && c.ColumnName.ToLower() != "name").ToList();
                }

                DateTime? takeModifiedOn = typeof(T).GetRunningModifiedOn(currentCompany.CompanyPreferences);

                query = _searchQuery.Filter(query, takeModifiedOn);
            }

            var list = new DocumentList
            {
                Query = query,
                Total = await query.CountAsync(ct)
            };

            list.CurrentPage = (pageNumber.HasValue) ? pageNumber.Value : 1;

            IEnumerable<T> paginatedList;

            if (pageNumber.HasValue && pageSize.HasValue)
            {
                // The paged branch runs synchronously through PagedList and does not observe ct;
                // only the unpaged branch below does.
                paginatedList = query.ToPagedList(pageNumber.Value, pageSize.Value);
            }
            else
            {
                paginatedList = await query.ToListAsync(ct);
            }

            var mapper = new List<DocumentModel<IDocument, Dallanix.Data.Mongo.IMongoDocument>>();
            mapper.AddRange(paginatedList.Select(a =>
                new DocumentModel<IDocument, Dallanix.Data.Mongo.IMongoDocument>()
                {
                    Current = a
                }));

            list.List = mapper;

            return list;


        }

        /// <summary>
        /// Async form of the company-wide overload, with the same soft-delete and receipt rules.
        /// </summary>
        public async  Task<IDocumentList> GetListAsync(
            CancellationToken ct,
            Company currentCompany,
            DocumentQuery _searchQuery = null,
            long? userId = null,
            int? pageNumber = null, 
            int? pageSize = null)
        {

            var query = GetQuery(doc => doc.CompanyId == currentCompany.Id, nav => nav.Contact, g => g.Gallery, m => m.Gallery.Media);
            if (userId.HasValue)
            {
                query = query.Where(doc => doc.CreatedBy == userId);
            }

            var hasIsDelete = _searchQuery != null && _searchQuery.Filter != null
                && _searchQuery.Filter.Where(c => c.ColumnName.ToLower() == "isdelete").Count() > 0;
            var hasId = _searchQuery != null && _searchQuery.Filter != null
                && _searchQuery.Filter.Where(c => c.ColumnName.ToLower() == "id").Count() > 0;

            if (!hasIsDelete && !hasId)
            {
                query = query.Where(doc => doc.IsDelete == false);
            }

            var type = typeof(T);
            if (hasIsDelete && type == typeof(Receipt))
            {
                query = query.Where(doc => doc.ResetTransactionId == null);
            }


            if (_searchQuery != null)
            {
                DateTime? takeModifiedOn = typeof(T).GetRunningModifiedOn(currentCompany.CompanyPreferences);
                query = _searchQuery.Filter(query, takeModifiedOn);
            }

            var list = new DocumentList
            {
                Query = query,
                Total = await query.CountAsync(ct)
            };

            list.CurrentPage = (pageNumber.HasValue) ? pageNumber.Value : 1;

            IEnumerable<T> paginatedList;

            if (pageNumber.HasValue && pageSize.HasValue)
            {
                // The paged branch runs synchronously through PagedList and does not observe ct.
                paginatedList = query.ToPagedList(pageNumber.Value, pageSize.Value);
            }
            else
            {
                paginatedList = await query.ToListAsync(ct);
            }

            var mapper = new List<DocumentModel<IDocument, Dallanix.Data.Mongo.IMongoDocument>>();
            mapper.AddRange(paginatedList.Select(a =>
                new DocumentModel<IDocument, Dallanix.Data.Mongo.IMongoDocument>()
                {
                    Current = a
                }));

            list.List = mapper;

            return list;


        }

        /// <summary>
        /// Returns the query unexecuted so callers can compose it further; no navigation properties
        /// are included.
        /// </summary>
        public IQueryable<T> GetDocumentQueryable(Company currentCompany, DocumentQuery _searchQuery = null, long? userId = null)
        {
            var query = GetQuery(doc => doc.CompanyId == currentCompany.Id);
            if (userId.HasValue)
            {
                query = query.Where(doc => doc.CreatedBy == userId);
            }

            var hasIsDelete = _searchQuery != null && _searchQuery.Filter != null
                && _searchQuery.Filter.Where(c => c.ColumnName.ToLower() == "isdelete").Count() > 0;
            var hasId = _searchQuery != null && _searchQuery.Filter != null
                && _searchQuery.Filter.Where(c => c.ColumnName.ToLower() == "id").Count() > 0;

            if (!hasIsDelete && !hasId)
            {
                query = query.Where(doc => doc.IsDelete == false);
            }

            var type = typeof(T);
            if (hasIsDelete && type == typeof(Receipt))
            {
                query = query.Where(doc => doc.ResetTransactionId == null);
            }


            if (_searchQuery != null)
            {
                // No running modified-on date is passed here, unlike the list methods.
                query = _searchQuery.Filter(query);
            } 

            return query;
        }

        /// <summary>
        /// Id-based queryable without eager loading and without the soft-delete rule.
        /// </summary>
        public IQueryable<T> GetDocumentQueryable(Company currentCompany, long[] id, DocumentQuery _searchQuery = null)
        {    
            var query = GetQuery(doc => doc.CompanyId == currentCompany.Id && id.Contains(doc.Id));
            var hasIsDelete = _searchQuery != null && _searchQuery.Filter != null
                && _searchQuery.Filter.Where(c => c.ColumnName.ToLower() == "isdelete").Count() > 0;

            var type = typeof(T);
            if (hasIsDelete && type == typeof(Receipt))
            {
                query = query.Where(doc => doc.ResetTransactionId == null);
            }


            if (_searchQuery != null)
            {
                //Reset Skip
                _searchQuery.Range = 0;
                // Range is reset, but the serial and name filters are kept here, unlike in the
                // id-based GetList.
                query = _searchQuery.Filter(query);
            }

            return query;
        }

        /// <summary>
        /// Same flow as the company-wide GetList, but Contact is not loaded.
        /// </summary>
        public IDocumentList GetListExcludeContact(Company currentCompany, DocumentQuery _searchQuery = null, long? userId = null, int? pageNumber = null, int? pageSize = null)
        {
            // Deleted documents are always excluded here, whatever the filters name, and the
            // receipt rule is not applied.
            var query = GetQuery(doc => doc.CompanyId == currentCompany.Id && doc.IsDelete == false, g => g.Gallery, m => m.Gallery.Media);
            if (userId.HasValue)
            {
                query = query.Where(doc => doc.CreatedBy == userId);
            }

            if (_searchQuery != null)
            {
                DateTime? takeModifiedOn = typeof(T).GetRunningModifiedOn(currentCompany.CompanyPreferences);

                query = _searchQuery.Filter(query, takeModifiedOn);
            }

            var list = new DocumentList
            {
                Query = query,
                Total = query.Count()
            };

            list.CurrentPage = (pageNumber.HasValue) ? pageNumber.Value : 1;

            IEnumerable<T> paginatedList;

            if (pageNumber.HasValue && pageSize.HasValue)
            {
                // Without both pageNumber and pageSize, every matching row is loaded.
                paginatedList = query.ToPagedList(pageNumber.Value, pageSize.Value);
            }
            else
            {
                paginatedList = query.ToList();
            }

            var mapper = new List<DocumentModel<IDocument, Dallanix.Data.Mongo.IMongoDocument>>();
            // Wraps each entity as Current in a DocumentModel, as the other list methods do.
            mapper.AddRange(paginatedList.Select(a =>
                new DocumentModel<IDocument, Dallanix.Data.Mongo.IMongoDocument>()
                {
                    Current = a
                }));

            list.List = mapper;

            return list;
        }


    }
}
