/*
 * Reads and writes ProductList and ProductUnit rows through one Entity Framework context that
 * every method shares. The read methods return untracked entities with any requested navigation
 * properties loaded. Save and Delete run SaveChanges inside a database transaction that is rolled
 * back and rethrown on failure. CreateNewProduct and CreateNewProductUnit save straight away with
 * no explicit transaction, and FindProductUnitById merges a company's own units with shared ones.
 */
using System;
using System.Data.Entity;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Entity.Infrastructure;
using Dallanix.Data.Handlers;
using Dallanix.Data.Exceptions;
using Dallanix.Data.Interfaces;

namespace Dallanix.Data.Handlers
{
    public class ProductDataHandler
    {
        /// <summary>
        /// Every method works on this one context, so pending changes made through one method are
        /// saved by the next SaveChanges from any other.
        /// </summary>
        InvoicingEntities db;
        public ProductDataHandler()
        {
            db = new InvoicingEntities();
        }
        public ProductDataHandler(IObjectContextAdapter db)
        {
            // The cast throws InvalidCastException unless the adapter is an InvoicingEntities.
            // Passing in another handler's Context() lets both handlers work in one unit of work.
            this.db = (InvoicingEntities)db;
        }

        public IObjectContextAdapter Context()
        {
            return db;
        }
        public void SaveChanges()
        {
            db.SaveChanges();
        }
        public void Dispose()
        {
            db.Dispose();
        }
        public ProductList Find(Expression<Func<ProductList, bool>> where, params Expression<Func<ProductList, object>>[] navigationProperties)
        {
            IQueryable<ProductList> dbSet = db.Set<ProductList>();
            // Each Include is chained onto the query, so with no navigation properties the plain
            // set is queried.
            foreach (Expression<Func<ProductList, object>> navigationProperty in navigationProperties)
                dbSet = dbSet.Include(navigationProperty);
            // AsNoTracking leaves the returned entity detached from the context, so edits to it
            // persist only by passing it to Save in Update mode. The result is null when nothing
            // matches.
            return dbSet.AsNoTracking().FirstOrDefault(where);
        }
        /// <summary>
        /// The caller's where expression is the only filter here, just as in Find.
        /// </summary>
        public ProductList FindActive(Expression<Func<ProductList, bool>> where, params Expression<Func<ProductList, object>>[] navigationProperties)
        {
            IQueryable<ProductList> dbSet = db.Set<ProductList>();
            foreach (Expression<Func<ProductList, object>> navigationProperty in navigationProperties)
                dbSet = dbSet.Include(navigationProperty);
            return dbSet.AsNoTracking().FirstOrDefault(where);
        }
        public IList<ProductList> FindList(Expression<Func<ProductList, bool>> where, params Expression<Func<ProductList, object>>[] navigationProperties)
        {
            IQueryable<ProductList> dbSet = db.Set<ProductList>();
            foreach (Expression<Func<ProductList, object>> navigationProperty in navigationProperties)
                dbSet = dbSet.Include(navigationProperty);
            // Gives an empty list, not null, when nothing matches.
            return dbSet.AsNoTracking().Where(where).ToList<ProductList>();
        }

        /// <summary>
        /// Create adds items and Update attaches them as modified; for any other mode the loop
        /// attaches nothing and SaveChanges saves only what the context already tracks.
        /// </summary>
        public void Save(CreateUpdateMode _mode, params ProductList[] items)
        {
            using (var transaction = db.Database.BeginTransaction())
            {
                foreach (ProductList _item in items)
                {
                    if (_mode == CreateUpdateMode.Create)
                    {
                        db.ProductList.Add(_item);
                    }
                    else if (_mode == CreateUpdateMode.Update)
                    {
                        // Setting the state attaches a detached item, such as one from Find, and
                        // marks all its properties changed, so the whole row is written.
                        db.Entry(_item).State = EntityState.Modified;
                    }
                }

                try
                {
                    db.SaveChanges();
                    transaction.Commit();
                }
                catch (Exception e)
                {
                    // After a failed SaveChanges the items keep their Added or Modified state in
                    // the context, so a later SaveChanges on this handler tries them again.
                    transaction.Rollback();
                    throw e;
                }
            }
        }

        public void Delete(params ProductList[] items)
        {
            using (var transaction = db.Database.BeginTransaction())
            {
                foreach (ProductList _item in items)
                {
                    // Remove needs each item to be tracked by this context, and items from Find or
                    // FindList are not. The exception Remove then throws comes before the try, so
                    // the using block alone disposes the transaction.
                    db.ProductList.Remove(_item);
                }

                try
                {
                    db.SaveChanges();
                    transaction.Commit();

                }
                catch (Exception e)
                {
                    transaction.Rollback();
                    throw e;
                }
            }

        }

        public bool CreateNewProduct(ProductList product, Company CurrentCompany)
        {
            db.ProductList.Add(product);
            // True when at least one row was written; the count also includes any other changes
            // pending in the shared context.
            return db.SaveChanges() > 0;
        }

        public ProductUnit FindProductUnitById(long id, Company _current)
        {
            // A unit is returned if it is linked to the company or marked shared, and in either
            // case not deleted. The result is null when neither source has the id.
            return _current
                .CompanyProductUnit
                .Select(s => s.ProductUnit)
                .Where(u => u.Id == id && !u.IsDelete)
                .Union(db.ProductUnit.Where(u => u.Id == id && u.IsShare && !u.IsDelete)).OrderBy(u => u.Id)
                .FirstOrDefault();
        }
        public ProductUnit CreateNewProductUnit(string name, Company _current)
        {
            ProductUnit UnitNew = new ProductUnit();
            UnitNew.Name = name;
            db.ProductUnit.Add(UnitNew);

            db.SaveChanges();

            // The returned object is the same instance the context just saved.
            return UnitNew;
        }
    }
}
