/*
 * Reads and writes Bank and BankAccount rows through one InvoicingEntities context. The handler
 * either creates that context itself or receives it from a caller, and Context() hands the same
 * context back so other handlers can share it. Bank reads go through Find and FindList, which add
 * each requested Include path and run with no tracking. Save and Delete wrap their changes in a
 * transaction that commits after SaveChanges succeeds and rolls back otherwise. Bank accounts are
 * listed from a Company's loaded collection and added or updated by SaveUpdateBankAccount, which
 * rejects a duplicate account number for the same company and bank.
 */
using Dallanix.Data.Exceptions;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;

namespace Dallanix.Data.Handlers
{
    public class BankDataHandler
    {
        /// <summary>
        /// Shared by every method of the handler and released only through Dispose.
        /// </summary>
        InvoicingEntities db;
        public BankDataHandler()
        {
            db = new InvoicingEntities();
        }
        public BankDataHandler(IObjectContextAdapter db)
        {
            // The cast throws InvalidCastException unless the adapter is an InvoicingEntities, so
            // only that context type can be shared in.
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

        public Bank Find(Expression<Func<Bank, bool>> @where,
     params Expression<Func<Bank, object>>[] navigationProperties)
        {
            IQueryable<Bank> dbQuery = db.Set<Bank>();

            foreach (Expression<Func<Bank, object>> navigationProperty in navigationProperties)
            {
                dbQuery = dbQuery.Include(navigationProperty);
            }

            // AsNoTracking returns entities the context does not track, so editing them has no
            // effect on a later SaveChanges; the result is null when nothing matches @where.
            return dbQuery.AsNoTracking().FirstOrDefault(@where);
        }

        public Bank FindActive(Expression<Func<Bank, bool>> @where,
     params Expression<Func<Bank, object>>[] navigationProperties)
        {
            // Passes straight to Find, so it returns the same first match with no extra condition.
            return Find(where, navigationProperties);

        }

        public IList<Bank> FindList(Expression<Func<Bank, bool>> @where,
    params Expression<Func<Bank, object>>[] navigationProperties)
        {
            IQueryable<Bank> dbQuery = db.Set<Bank>();

            foreach (Expression<Func<Bank, object>> navigationProperty in navigationProperties)
            {
                dbQuery = dbQuery.Include(navigationProperty);
            }

            return dbQuery.AsNoTracking().Where(@where).ToList();
        }

        public void Save(CreateUpdateMode _mode, params Bank[] items)
        {
            using (var transaction = db.Database.BeginTransaction())
            {
                foreach (var item in items)
                {
                    // Only Add attaches items; for any other mode the loop adds nothing and
                    // SaveChanges writes only changes the context already tracks.
                    if (_mode == CreateUpdateMode.Add)
                    { db.Bank.Add(item); }
                }
                try
                {
                    db.SaveChanges();
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    throw ex;
                }



            }
        }



        public void Delete(params Bank[] items)
        {
            using (var transaction = db.Database.BeginTransaction())
            {
                foreach (var item in items)
                {
                    // Remove needs each item to be tracked by this context, so entities returned
                    // by the no-tracking Find methods have to be attached first.
                    db.Bank.Remove(item);
                }
                try
                {
                    db.SaveChanges();
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    throw ex;
                }
            }
        }

        /* --------------------------BANK---------------------------- */
        
        public Bank FindBankByCode(string _bankcode)
        {
            // Both sides are lower-cased so the match ignores case; unlike Find, this query is
            // tracked by the context.
            return db.Bank.Where(c => c.BankCode.ToLower().Equals(_bankcode.ToLower())).FirstOrDefault();
        }

        /* --------------------------Bank Account---------------------------- */
        
        public List<BankAccount> FindBankAccount(Company _currentCompany)
        {
            // Reads the company's BankAccount collection instead of querying the context, ordering
            // accounts by their bank's name.
            return _currentCompany.BankAccount.OrderBy(ord => ord.Bank.Name).ToList();
        }

        public BankAccount FindBankAccount(Company _currentCompany, string _accountNumber, int _bankId)
        {
            return _currentCompany.BankAccount.Where(b => b.AccountNumber == _accountNumber && b.BankId == _bankId).FirstOrDefault();
        }

        public object SaveUpdateBankAccount(BankAccount _bankAccount, CreateUpdateMode _mode, Company _currentCompany)
        {

            if (_mode == CreateUpdateMode.Add)
            {
                //Setting CreatedOn Property
                _bankAccount.CreatedOn = DateTime.Now;

                // A CompanyId of 0 means not set, so the current company fills it before the
                // duplicate check.
                if(_bankAccount.CompanyId == 0)
                {
                    _bankAccount.CompanyId = _currentCompany.Id;
                }                

                //Checking Whether the account id already exists
                if (db.BankAccount.Where(b => b.AccountNumber == _bankAccount.AccountNumber && b.CompanyId == _bankAccount.CompanyId && b.BankId == _bankAccount.BankId).Count() > 0)
                {
                    // For example, account number 123 at bank 5 for company 7 throws
                    // AccountAlreadyExists when a row with those same three values exists, while
                    // the same number at bank 6 is accepted.
                    throw new Exceptions.FlowDataException(BankExceptionCode.AccountAlreadyExists);
                }

                db.BankAccount.Add(_bankAccount);
            }

            // Set in both modes; in update mode the account is not attached here, so it reaches
            // the database only if this context already tracks it.
            _bankAccount.ModifiedOn = DateTime.Now;

            try
            {
                db.SaveChanges();
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Only the first validation error is reported, as the property name and its
                // message joined by a space.
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        throw new Exception(validationError.PropertyName + " " + validationError.ErrorMessage);
                    }
                }
            }            

            // The anonymous result carries the account number and bank id, two of the three values
            // used in the duplicate check.
            return new { Identifier = new { Success = true, AccountNumber = _bankAccount.AccountNumber, BankId = _bankAccount.BankId } };
        }
    }
}
