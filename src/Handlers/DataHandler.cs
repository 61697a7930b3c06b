/*
 * Provides generic data access for any entity class T over an InvoicingEntities context supplied
 * by the caller, so several handlers can work on one shared context. The finder methods build a
 * query from the entity set, add each requested Include path and run it with no tracking, while
 * GetQuery returns the query unexecuted. The Save overloads insert items in Add mode or mark them
 * Modified otherwise, with some overloads also marking navigation objects Modified, and then call
 * SaveChanges. Two overloads open and commit their own transaction; the other two take a caller's
 * DbTransaction and only roll it back on failure. Delete and Detached change each item's tracked
 * state directly.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Linq.Expressions;

namespace Dallanix.Data.Handlers
{
    public class DataHandler<T> : IDataHandler<T>
      where T : class
    {
        /// <summary>
        /// Never created or disposed here; its lifetime belongs to whoever built the context passed
        /// in.
        /// </summary>
        InvoicingEntities db;
        public DataHandler(IObjectContextAdapter db)
        {
            // The cast throws InvalidCastException unless the adapter is an InvoicingEntities.
            this.db = (InvoicingEntities)db;
        }

        public IObjectContextAdapter Context()
        {
            return db;
        }

        public int SaveChanges()
        {
            // Returns the number of state entries written, including any left pending by earlier
            // calls on this shared context.
            return db.SaveChanges();
        }

        public IList<T> FindList(params Expression<Func<T, object>>[] navigationProperties)
        {
            IQueryable<T> dbQuery = db.Set<T>();

            foreach (Expression<Func<T, object>> navigationProperty in navigationProperties)
            {
                dbQuery = dbQuery.Include(navigationProperty);
            }

            // Loads the whole entity set; an empty navigationProperties array means no related
            // data is included.
            return dbQuery.AsNoTracking().ToList();
        }


        public IList<T> FindList(Expression<Func<T, bool>> @where,
     params Expression<Func<T, object>>[] navigationProperties)
        {
            IQueryable<T> dbQuery = db.Set<T>();

            foreach (Expression<Func<T, object>> navigationProperty in navigationProperties)
            {
                dbQuery = dbQuery.Include(navigationProperty);
            }

            return dbQuery.AsNoTracking().Where(@where).ToList();
        }

        public T Find(Expression<Func<T, bool>> @where,
     params Expression<Func<T, object>>[] navigationProperties)
        {
            IQueryable<T> dbQuery = db.Set<T>();

            foreach (Expression<Func<T, object>> navigationProperty in navigationProperties)
            {
                dbQuery = dbQuery.Include(navigationProperty);
            }

            // Returns null when no row matches @where.
            return dbQuery.AsNoTracking().FirstOrDefault(@where);
        }



        public IQueryable<T> GetQuery(Expression<Func<T, bool>> @where,
    params Expression<Func<T, object>>[] navigationProperties)
        {
            IQueryable<T> dbQuery = db.Set<T>();

            foreach (Expression<Func<T, object>> navigationProperty in navigationProperties)
            {
                dbQuery = dbQuery.Include(navigationProperty);
            }

            // Deferred: nothing runs until the caller enumerates the query, which has to happen
            // while the context is still alive.
            return dbQuery.AsNoTracking().Where(@where);
        }

        /// <summary>
        /// Inserts in Add mode; any other mode marks each item, plus the non-null objects its
        /// navigation expressions return, as Modified, and all of it is written in one transaction.
        /// </summary>
        public int Save(CreateUpdateMode _mode, T[] items, params Expression<Func<T, object>>[] navigationProperties)
        {
            int saveResult = 0;
            using (var transaction = db.Database.BeginTransaction())
            {
                foreach (var item in items)
                {
                    if (_mode == CreateUpdateMode.Add)
                    {
                        db.Set<T>().Add(item);
                    }
                    else
                    {
                        db.Entry<T>(item);
                        // Setting Modified attaches a detached item and makes SaveChanges update
                        // every mapped column, not only the changed ones.
                        db.Entry<T>(item).State = System.Data.Entity.EntityState.Modified;
                        foreach (var navigationProperty in navigationProperties)
                        {
                            // Each navigation expression is compiled on every item; a navigation
                            // that is null on the item is skipped.
                            var navigationResult = navigationProperty.Compile().Invoke(item);
                            if (navigationResult != null)
                                db.Entry(navigationResult).State = System.Data.Entity.EntityState.Modified;
                        }
                    }
                }
                try
                {
                    saveResult = db.SaveChanges();
                    // Commit runs only after SaveChanges succeeds; any exception rolls the
                    // transaction back and is rethrown.
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    throw ex;
                }
            }
            return saveResult;
        }
        public int Save(CreateUpdateMode _mode, params T[] items)
        {
            int saveResult = 0;
            using (var transaction = db.Database.BeginTransaction())
            {
                foreach (var item in items)
                {
                    // AddAfterDelete inserts like Add; every other mode treats the items as
                    // existing rows.
                    if ((_mode == CreateUpdateMode.Add) || (_mode == CreateUpdateMode.AddAfterDelete))
                    {
                        db.Set<T>().Add(item);
                    }
                    else
                    {
                        db.Entry<T>(item);
                        db.Entry<T>(item).State = System.Data.Entity.EntityState.Modified;
                    }
                }
                try
                {
                    saveResult = db.SaveChanges();
                    transaction.Commit();
                }
                catch (System.Data.Entity.Validation.DbEntityValidationException deve)
                {
                    // Only the first validation error becomes an exception, e.g. a Name property
                    // failing with required gives - Property: "Name", Error: "required"; this
                    // exception skips the catch below, so the transaction ends uncommitted when
                    // the using block disposes it.
                    foreach (var eve in deve.EntityValidationErrors)
                    {
                        foreach (var ve in eve.ValidationErrors)
                        {
                            throw new Exception(string.Format("- Property: \"{0}\", Error: \"{1}\"",ve.PropertyName, ve.ErrorMessage));
                        }
                    }
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    throw ex;
                }
             
            }
            return saveResult;
        }


        /// <summary>
        /// The transaction belongs to the caller: it is never committed here, only rolled back when
        /// SaveChanges fails. Only Add inserts; every other mode marks items and their non-null
        /// navigation objects Modified.
        /// </summary>
        public int Save(CreateUpdateMode _mode, DbTransaction trans, T[] items, params Expression<Func<T, object>>[] navigationProperties)
        {
            int saveResult = 0;
            foreach (var item in items)
            {
                if (_mode == CreateUpdateMode.Add)
                {
                    db.Set<T>().Add(item);
                }
                else
                {
                    db.Entry<T>(item);
                    db.Entry<T>(item).State = System.Data.Entity.EntityState.Modified;
                    foreach (var navigationProperty in navigationProperties)
                    {
                        // Compiled per item, as in the overload that opens its own transaction.
                        var navigationResult = navigationProperty.Compile().Invoke(item);
                        if (navigationResult != null)
                            db.Entry(navigationResult).State = System.Data.Entity.EntityState.Modified;
                    }
                }
            }
            try
            {
                saveResult = db.SaveChanges();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                throw ex;
            }

            return saveResult;
        }
        /// <summary>
        /// Same flow as the overload above, without navigation expressions, so only the items
        /// themselves are marked.
        /// </summary>
        public int Save(CreateUpdateMode _mode, DbTransaction trans, params T[] items)
        {
            int saveResult = 0;
            foreach (var item in items)
            {
                if (_mode == CreateUpdateMode.Add)
                {
                    db.Set<T>().Add(item);
                }
                else
                {
                    db.Entry<T>(item);
                    db.Entry<T>(item).State = System.Data.Entity.EntityState.Modified;
                }
            }
            try
            {
                saveResult = db.SaveChanges();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                throw ex;
            }
            return saveResult;
        }
        public int Delete(params T[] items)
        {
            int deleteResult = 0;
            using (var transaction = db.Database.BeginTransaction())
            {
                foreach (var item in items)
                {
                    // Setting Deleted first attaches a detached item, so entities from the
                    // no-tracking finders can be deleted; Remove then acts on a tracked entry.
                    db.Entry<T>(item).State = System.Data.Entity.EntityState.Deleted;
                    db.Set<T>().Remove(item);
                }
                try
                {
                    // Returns the count of rows written, which includes any other changes pending
                    // in the shared context.
                    deleteResult = db.SaveChanges();
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    throw ex;
                }
            }
            return deleteResult;
        }

        /// <summary>
        /// Stops the context tracking each item, so its pending changes are dropped from the next
        /// SaveChanges; the database is not touched.
        /// </summary>
        public void Detached(params T[] items)
        {
            foreach (var item in items)
            {
                db.Entry<T>(item).State = System.Data.Entity.EntityState.Detached;
            }

        }
    }
}
