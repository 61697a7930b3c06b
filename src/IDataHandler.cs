using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Common;

namespace Dallanix.Data
{
    /// <summary>
    /// Interface contract of a Database Getting Functionality for any U.I. Implementation on Next Gen base system will have options to switching from SQL Server to Mongos.
    /// </summary>
    public interface IDataHandler<T> where T : class
    {
        /// <summary>
        /// Commits pending changes and returns the count of affected rows. Save overloads may also
        /// commit, so mixing the two can commit earlier than expected.
        /// </summary>
        int SaveChanges();

        /// <summary>
        /// Return the database session, to be used later for 2 change commit later if needed.
        /// </summary>
        /// <returns></returns>
        IObjectContextAdapter Context();

        /// <summary>
        /// Returns list of Documents matching the condition.
        /// </summary>
        /// <param name="where">query condition.</param>
        /// <param name="navigationProperties">Entity's Child Navigation Properties to be eager loaded with the main query.</param>
        /// <returns></returns>
        IList<T> FindList(Expression<Func<T, bool>> where, params Expression<Func<T, object>>[] navigationProperties);

        /// <summary>
        /// Returns list of Documents.
        /// </summary>
        /// <param name="navigationProperties">Entity's Child Navigation Properties to be eager loaded with the main query.</param>
        /// <returns></returns>
        IList<T> FindList(params Expression<Func<T, object>>[] navigationProperties);

        /// <summary>
        /// Returns first document that matches the criteria
        /// </summary>
        /// <param name="where"></param>
        /// <param name="navigationProperties"></param>
        /// <returns></returns>
        T Find(Expression<Func<T, bool>> where, params Expression<Func<T, object>>[] navigationProperties);

        /// <summary>
        /// Returns queryable object.
        /// </summary>
        /// <param name="where"></param>
        /// <param name="navigationProperties"></param>
        /// <returns></returns>
        IQueryable<T> GetQuery(Expression<Func<T, bool>> where, params Expression<Func<T, object>>[] navigationProperties);

        /// <summary>
        /// Create or update entity with child references automatically.
        /// </summary>
        /// <param name="items">Entities to be saved.</param>
        /// <returns></returns>
        int Save(CreateUpdateMode mode, params T[] items);

        /// <summary>
        /// Create or update entity with child references automatically.
        /// </summary>
        /// <param name="items">Entities to be saved.</param>
        /// <returns></returns>
        int Save(CreateUpdateMode _mode, T[] items, params Expression<Func<T, object>>[] navigationProperties);

        /// <summary>
        /// Create or update entity with child references automatically.
        /// </summary>
        /// <param name="_mode"></param>
        /// <param name="items">Entities to be saved.</param>
        /// <returns></returns>
        int Save(CreateUpdateMode _mode, DbTransaction trans, params T[] items);

        /// <summary>
        /// Create or update entity with child references automatically.
        /// </summary>
        /// <param name="_mode"></param>
        /// <param name="trans"></param>
        /// <param name="items"></param>
        /// <param name="navigationProperties"></param>
        /// <returns></returns>
        int Save(CreateUpdateMode _mode, DbTransaction trans, T[] items, params Expression<Func<T, object>>[] navigationProperties);

        /// <summary>
        /// Aggregate Delete to Database.
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        int Delete(params T[] items);

        /// <summary>
        /// Mark the entity as detached.
        /// </summary>
        void Detached(params T[] items);

    }
}
