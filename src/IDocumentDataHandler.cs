using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Threading;
using Dallanix.Data.Handlers.Documents;
using Dallanix.Data.Models.Mongo;
using Dallanix.Data.Interfaces;

namespace Dallanix.Data
{
    /// <summary>
    /// Interface contract of a Database Getting Functionality for any U.I. Implementation on Next Gen base system will have options to switching from SQL Server to Mongos.
    /// </summary>
    public interface IDocumentDataHandler<T> : IDataHandler<T> where T : class, IDocument
    {
        /// <summary>
        /// Returns list of Documents by voucher and by company.
        /// </summary>
        /// <param name="pageNumber"></param>
        /// <param name="pageSize"></param>
        /// <param name="id">Voucher ID</param>
        /// <param name="currentCompany">Current company ID</param>
        /// <returns></returns>
        IDocumentList GetList(Company currentCompany, long[] id, DocumentQuery _searchQuery = null, int? pageNumber = null, int? pageSize = null);

        /// <summary>
        /// Returns list of Documents by voucher and by company.
        /// </summary>
        /// <param name="pageNumber"></param>
        /// <param name="pageSize"></param>
        /// <param name="currentCompany">Current company ID</param>
        /// <param name="userId">current User</param>
        /// <returns></returns>
        IDocumentList GetList(Company currentCompany, DocumentQuery _searchQuery = null, long? userId = null, int? pageNumber = null, int? pageSize = null);

        /// <summary>
        /// Returns list of Documents by voucher and by company. this is async wait.
        /// </summary>
        /// <param name="pageNumber"></param>
        /// <param name="pageSize"></param>
        /// <param name="id">Voucher ID</param>
        /// <param name="currentCompany">Current company ID</param>
        /// <returns></returns>
        Task<IDocumentList> GetListAsync(CancellationToken ct, Company currentCompany, long[] id, DocumentQuery _searchQuery = null, int? pageNumber = null, int? pageSize = null);

        /// <summary>
        /// Returns list of Documents by voucher and by company. this is async wait.
        /// </summary>
        /// <param name="pageNumber"></param>
        /// <param name="pageSize"></param>
        /// <param name="currentCompany">Current company ID</param>
        /// <param name="userId">current User</param>
        /// <returns></returns>
        Task<IDocumentList> GetListAsync(CancellationToken ct, Company currentCompany, DocumentQuery _searchQuery = null, long? userId = null, int? pageNumber = null, int? pageSize = null);


        /// <summary>
        /// Returns list of Documents by voucher and by company.
        /// </summary>
        /// <param name="pageNumber"></param>
        /// <param name="pageSize"></param>
        /// <param name="currentCompany">Current company ID</param>
        /// <param name="userId">current User</param>
        /// <returns></returns>
        IDocumentList GetListExcludeContact(Company currentCompany, DocumentQuery _searchQuery = null, long? userId = null, int? pageNumber = null, int? pageSize = null);

        /// <summary>
        /// Return IQueryable to have the flexibility in what queries that we need.
        /// </summary>
        /// <param name="currentCompany"></param>
        /// <param name="_searchQuery"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        IQueryable<T> GetDocumentQueryable(Company currentCompany, DocumentQuery _searchQuery = null, long? userId = null);

        /// <summary>
        /// Return IQueryable to have the flexibility in what queries that we need.
        /// </summary>
        /// <param name="currentCompany"></param>
        /// <param name="_searchQuery"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        IQueryable<T> GetDocumentQueryable(Company currentCompany, long[] id, DocumentQuery _searchQuery = null);

        /// <summary>
        /// Created or Updates documents (both SQL and Mongo DB atomically).
        /// </summary>
        /// <param name="_mode"></param>
        /// <param name="items"></param>
        /// <returns></returns>
        int SaveDocument(CreateUpdateMode _mode, params T[] items);

    }
}
