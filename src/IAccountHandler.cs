using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Entity.Infrastructure;
using System.Data.Entity;

namespace Dallanix.Data
{
    /// <summary>
    /// Interface contract of a Database Getting Functionality for any U.I. Implementation on Next Gen base system will have options to switching from SQL Server to Mongos.
    /// </summary>
    public interface IAccountHandler<T> : IDisposable where T : class
    {
        /// <summary>
        /// Commits pending changes and returns the count of affected rows.
        /// </summary>
        int SaveChanges();
        /// <summary>
        /// Return the database session, to be used later for 2 change commit later if needed.
        /// </summary>
        /// <returns></returns>
        IObjectContextAdapter Context();

        /// <summary>
        /// Returns list of Documents by user.
        /// </summary>
        /// <param name="where">query condition.</param>
        /// <param name="navigationProperties">Entity's Child Navigation Properties to be eager loaded with the main query.</param>
        /// <returns></returns>
        IList<T> FindByUser(Expression<Func<T, bool>> where, params Expression<Func<T, object>>[] navigationProperties);

        /// <summary>
        /// Returns list of Documents by company.
        /// </summary>
        /// <param name="where">query condition.</param>
        /// <param name="navigationProperties">Entity's Child Navigation Properties to be eager loaded with the main query.</param>
        /// <returns></returns>
        IList<T> FindByCompany(Expression<Func<T, bool>> where, params Expression<Func<T, object>>[] navigationProperties);

        /// <summary>
        /// Create or update entity with child references automatically.
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="items">Entities to be saved.</param>
        /// <returns></returns>
        int Save(CreateUpdateMode mode, params T[] items);
    }
}
