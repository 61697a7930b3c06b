/*
 * Keeps general-ledger rows in the BookOfAccounts MongoDB collection and maintains a running
 * Balance on approved rows per company and chart of account. Rows are ordered by PostedDate,
 * ApprovedOn, JournalEntryId, then RowNumber. ReBalanceInsert gives a new row the previous row's
 * balance plus its own signed value and adds that value to later rows; RebalanceDelete subtracts a
 * row's value from later rows and marks the row Deleted. Every public write method logs and wraps
 * any error in FlowDataException, and otherwise returns true. The query methods filter rows by
 * status, and SumChartOfAccount and FindBalance aggregate them per chart of account.
 */
using Core.Interface;
using MongoDB.Bson;
using MongoDB.Driver;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Core.Util;
using Dallanix.Data.Interfaces;
using Dallanix.Data.Models;
using Dallanix.Data.Exceptions;
using Dallanix.Data.Models.Mongo;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Dallanix.Data.Models.SimpleModel;

namespace Dallanix.Data.Handlers
{
    /// <summary>
    /// The rebalancing methods keep each approved row's Balance equal to its predecessor's Balance
    /// in the same company and chart plus the row's signed Value. Writes that bypass them leave
    /// other rows' balances unchanged: the non-approved InsertMany, the non-approved status update,
    /// ResetStatus and DeleteBookOfAccount.
    /// </summary>
    public class BookOfAccountMongoHandler : IBookOfAccountMongoHandler
    {
        /// <summary>
        /// The context is injected, and Dispose disposes it, so the caller must not use it after
        /// disposing this handler.
        /// </summary>
        private IGLMongoDBContext _context;
        public void Dispose()
        {
            _context.Dispose();
        }
        /// <summary>
        /// Read as a number of seconds from the GLMongodbCancellationToken app setting whenever a
        /// handler is created. Every rebalancing bulk write gets a fresh token that cancels after
        /// this span.
        /// </summary>
        private readonly TimeSpan _cancellationTokenDelay = TimeSpan.FromSeconds(ConfigurationManager.GetIntegerAppSetting("GLMongodbCancellationToken"));

        public BookOfAccountMongoHandler(IGLMongoDBContext db)
        {
            _context = db;
        }

        /// <summary>
        /// Returns the injected context itself, so callers share it with this handler and lose it
        /// when the handler is disposed.
        /// </summary>
        public IGLMongoDBContext Context()
        {
            return _context;
        }

        /// <summary>
        /// Forwards with no sort order; the ids pass through unchanged to the overload below.
        /// </summary>
        public List<BookOfAccount> FindBookOfAccount(long? companyId, params long[] JournalEntryId)
        {
            return FindBookOfAccount(companyId, null, JournalEntryId);
        }

        /// <summary>
        /// Returns rows whose status is above Deleted in enum order, optionally narrowed to one
        /// company and to a set of journal entries.
        /// </summary>
        public List<BookOfAccount> FindBookOfAccount(
            long? companyId,
            List<SortBookOfAccount> sortBy = null ,
            params long[] JournalEntryId)
        {
            var BookOfAccountsCollection = _context.Database.GetCollection<BookOfAccount>(MongoDBCollection.BookOfAccounts.ToString());
            var filterbuilder = Builders<BookOfAccount>.Filter;
            var filter = filterbuilder.Gt(eq => eq.BookOfAccountStatus, BookOfAccountStatus.Deleted);

            // A null, zero or negative companyId leaves the company out of the filter, so rows of
            // all companies match.
            if (companyId.HasValue && companyId > 0)
            {
                filter &= filterbuilder.Eq(eq => eq.CompanyId, companyId.Value);
            }
            // Only positive ids are kept. If ids are passed but none is positive, the $in list is
            // empty and no row matches, whereas an empty array skips this filter entirely.
            if (JournalEntryId != null && JournalEntryId.Count() > 0)
            {
                filter &= filterbuilder.In(eq => eq.JournalEntryId, JournalEntryId.Where(j => j > 0));
            }

            // Each entry adds a field name and direction in list order, so earlier entries sort
            // first. An empty document applies no ordering.
            BsonDocument sort = new BsonDocument();
            if (sortBy != null)
            {
                foreach (SortBookOfAccount item in sortBy)
                {
                    sort.Add(item.Name, item.SortDirection);
                }
            }

            return  BookOfAccountsCollection.Find(filter).Sort(sort).ToList();
        }

        /// <summary>
        /// Returns one page of rows for a chart of account in a company, together with the total
        /// match count. Without includedVoid only Approved rows remain; with it, every status
        /// except Deleted and Saved is included.
        /// </summary>
        public SimpleList<BookOfAccount> FindBookOfAccountByChartOfAccount(
            int chartOfAccountId,
            long companyId,
            string filter = "", 
            int? pageNumber = null, 
            int? pageSize = null, 
            bool includedVoid = false, 
            List<SortBookOfAccount> sortBy = null)
        {

            var BookOfAccountsCollection = _context.Database.GetCollection<BookOfAccount>(MongoDBCollection.BookOfAccounts.ToString());
            var filterbuilder = Builders<BookOfAccount>.Filter;
            // Statuses are compared by equality here, not by enum order as in FindBookOfAccount.
            var filterquery = filterbuilder.Eq(eq => eq.ChartOfAccountId, chartOfAccountId)
                              & filterbuilder.Eq(eq => eq.CompanyId, companyId)
                              & filterbuilder.Ne(eq => eq.BookOfAccountStatus, BookOfAccountStatus.Deleted)
                              & filterbuilder.Ne(eq => eq.BookOfAccountStatus, BookOfAccountStatus.Saved);

            if (!includedVoid)
            {
                filterquery &= filterbuilder.Eq(eq => eq.BookOfAccountStatus, BookOfAccountStatus.Approved);
            }

            var sort = new BsonDocument();
            if (sortBy != null)
            {
                foreach (SortBookOfAccount s in sortBy)
                {
                    sort.Add(s.Name, s.SortDirection);
                }
            }

            // The text match is case-insensitive and runs over every index value of the row; a
            // null or empty filter matches every row.
            if (!string.IsNullOrEmpty(filter))
            {
                filterquery = filterquery
                    & filterbuilder.Where(eq => eq.BookOfAccountIndex
                    .Any(b => b.Value.ToUpper().Contains(filter.ToUpper())));
            }

            // Total comes from a separate count query with the same filter, run before paging. It
            // counts all matches rather than the page and is cast to int.
            var result = new SimpleList<BookOfAccount>
            {
                Total = (int)BookOfAccountsCollection.Find(filterquery).Count()
            };

            // Skip and Limit take nullable ints. With pageNumber 3 and pageSize 20 the query skips
            // 40 rows and returns up to 20. If either value is null the skip is null and nothing
            // is skipped, and a null pageSize also sets no limit.
            result.List = BookOfAccountsCollection.Find(filterquery).Sort(sort).Skip((pageNumber - 1) * pageSize).Limit(pageSize).ToList();
            // CurrentPage reports 0 when no page number was given.
            result.CurrentPage = pageNumber ?? 0;
            return result;
        }

        /// <summary>
        /// Runs a caller-built filter with no sort. A limitRow of zero or below returns every
        /// match.
        /// </summary>
        public List<BookOfAccount> FindList(FilterDefinition<BookOfAccount> filter, int limitRow = 0)
        {
            var collection = _context.Database.GetCollection<BookOfAccount>(MongoDBCollection.BookOfAccounts.ToString());
            if (limitRow > 0)
            {
                return collection.Find(filter).Limit(limitRow).ToList();
            }
            return collection.Find(filter).ToList();
        }

        /// <summary>
        /// Totals approved rows posted between startDate and endDate, both inclusive, excluding the
        /// given journal entries. Results are grouped per chart of account and debit/credit side.
        /// </summary>
        public List<BookOfAccount> SumChartOfAccount(long companyId, DateTime startDate, DateTime endDate, params long[] excludeJournalEntryId)
        {

            var collection = _context.Database.GetCollection<BookOfAccount>(MongoDBCollection.BookOfAccounts.ToString());

            var filterBuilder = Builders<BookOfAccount>.Filter;
            var filter = filterBuilder.Eq(eq => eq.CompanyId, companyId);

            filter = filter & filterBuilder.Eq(eq => eq.BookOfAccountStatus, BookOfAccountStatus.Approved);
            filter = filter & filterBuilder.Gte(eq => eq.PostedDate, startDate);
            filter = filter & filterBuilder.Lte(eq => eq.PostedDate, endDate);
            if (excludeJournalEntryId != null && excludeJournalEntryId.Count() > 0)
            {
                filter &= filterBuilder.Nin(eq => eq.JournalEntryId, excludeJournalEntryId);
            }
            // Each result row carries only ChartOfAccountId, DebitCredit and the raw sum of Value
            // for that side; the category sign rule is not applied. A chart with debits of 100 and
            // 30 and a credit of 50 yields two rows: 130 debit and 50 credit.
            return collection.Aggregate()
              .Match(filter)
              .Group(g => new { groupChartOfAccount = g.ChartOfAccountId, groupDebitCredit = g.DebitCredit }, s => new
              {
                  Key = s.Key,
                  sum = s.Sum(x => x.Value)
              })
              .Project(r => new BookOfAccount
              {
                  ChartOfAccountId = r.Key.groupChartOfAccount,
                  DebitCredit = r.Key.groupDebitCredit,
                  Value = r.sum
              })
              .ToList();
        }

        /// <summary>
        /// Returns, per chart of account, the Balance of the last approved row posted on or before
        /// fiscalYearEnd. Under the running-balance rule this is the chart's balance at that date.
        /// </summary>
        public List<BookOfAccount> FindBalance(long companyId, DateTime fiscalYearEnd)
        {
            var collection = _context.Database.GetCollection<BookOfAccount>(MongoDBCollection.BookOfAccounts.ToString());

            var filterBuilder = Builders<BookOfAccount>.Filter;
            var filter = filterBuilder.Eq(eq => eq.CompanyId, companyId);
            filter = filter & filterBuilder.Eq(eq => eq.BookOfAccountStatus, BookOfAccountStatus.Approved);
            filter = filter & filterBuilder.Lte(eq => eq.PostedDate, fiscalYearEnd);

            // Sorts descending on the same four keys that order the balance chain, so the first
            // row of each group is the latest one.
            var sort = Builders<BookOfAccount>.Sort.Descending(s => s.PostedDate).Descending(s => s.ApprovedOn).Descending(s => s.JournalEntryId).Descending(s => s.RowNumber);

            // First in the group stage relies on the preceding sort. JournalEntryId and RowNumber
            // identify the row that supplied the balance, and charts with no qualifying row are
            // absent.
            return collection.Aggregate()
                  .Match(filter)
                  .Sort(sort)
                  .Group(g => new { groupChartOfAccount = g.ChartOfAccountId }, s => new
                  {
                      Key = s.Key,
                      Balance = s.First().Balance,
                      JournalEntryId = s.First().JournalEntryId,
                      RowNumber = s.First().RowNumber
                  })
                  .Project(r => new BookOfAccount
                  {
                      ChartOfAccountId = r.Key.groupChartOfAccount,
                      Balance = r.Balance,
                      JournalEntryId = r.JournalEntryId,
                      RowNumber = r.RowNumber
                  }).ToList();
        }

        /// <summary>
        /// Only the first item's status picks the path. If it is Approved, all items are rebalanced
        /// one by one; otherwise all are inserted as given with no balance work. An empty call
        /// writes nothing and returns true.
        /// </summary>
        public bool SaveBookOfAccount(params BookOfAccount[] _items)
        {
            try
            {
                if (_items.Count() > 0)
                {
                    if (_items[0].BookOfAccountStatus == BookOfAccountStatus.Approved)
                    {
                        ReBalanceInsert(_items);
                    }
                    else
                    {
                        // InsertMany keeps whatever Balance the items carry and does not shift
                        // other rows.
                        _context.Database.GetCollection<BookOfAccount>(MongoDBCollection.BookOfAccounts.ToString()).InsertMany(_items);
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                // The error is logged and rethrown with the original as inner exception. Rows
                // written before the failure stay written, since each rebalance step is its own
                // bulk write.
                Logger.Write(e.ToString());
                throw new FlowDataException(DataExceptionCode.CreateUpdateError, "Insert into Mongo Failed with error : " + e.ToString(), e);
            }
        }

        /// <summary>
        /// Items with Void status take ReBalanceInsert's void path, which starts their balance from
        /// the voided entry's rows. Other items take the normal path.
        /// </summary>
        public bool SaveBookOfAccount(long voidJournalEntryId, params BookOfAccount[] _items)
        {
            try
            {
                ReBalanceInsert(_items, voidJournalEntryId);
                return true;
            }
            catch (Exception e)
            {
                Logger.Write(e.ToString());
                throw new FlowDataException(DataExceptionCode.CreateUpdateError, "Insert into Mongo Failed with error : " + e.ToString(), e);
            }
        }

        /// <summary>
        /// Replaces a journal entry's rows: the old rows are first taken out of the balance chain,
        /// then the given items are rebalanced in.
        /// </summary>
        public bool UpdateBookOfAccount(long companyId, long journalEntryId, params BookOfAccount[] _items)
        {
            try
            {
                ReBalanceUpdate(companyId, journalEntryId, _items);
                return true;
            }
            catch (Exception e)
            {
                Logger.Write(e.ToString());
                throw new FlowDataException(DataExceptionCode.CreateUpdateError, "Update into Mongo Failed with error : " + e.ToString(), e);
            }
        }

        /// <summary>
        /// Takes every row of the journal entry with status Approved or above out of the balance
        /// chain and marks it Deleted; no reversing rows are written.
        /// </summary>
        public bool VoidBookOfAccount(long companyId, long journalEntryId)
        {
            try
            {
                RebalanceDelete(companyId, journalEntryId);
                return true;
            }
            catch (Exception e)
            {
                Logger.Write(e.ToString());
                throw new FlowDataException(DataExceptionCode.CreateUpdateError, "Void into Mongo Failed with error : " + e.ToString(), e);
            }
        }

        /// <summary>
        /// For a status other than Approved, each row is updated in place by Id and balances are
        /// left alone. For Approved, the rows are stamped and passed through ReBalanceInsert so
        /// they join the balance chain.
        /// </summary>
        public bool UpdateBookOfAccountStatus(JournalEntry journalEntry, IList<BookOfAccount> bookOfAccounts, BookOfAccountStatus bookOfAccountStatus, DateTime? PostedDate = null)
        {
            try
            {
                // One timestamp serves the whole call, so rows approved together share ApprovedOn
                // and are ordered among themselves by JournalEntryId and RowNumber.
                var now = DateTime.Now;
                var _collection = _context.Database.GetCollection<BookOfAccount>(MongoDBCollection.BookOfAccounts.ToString());
                if (bookOfAccountStatus != BookOfAccountStatus.Approved)
                {
                    bookOfAccounts.ToList().ForEach(x =>
                    {
                        var update = Builders<BookOfAccount>.Update.Set(p => p.BookOfAccountStatus, bookOfAccountStatus);
                        if (PostedDate.HasValue)
                        {
                            // Only the date part is stored, dropping any time of day.
                            update = update.Set(p => p.PostedDate, PostedDate.Value.Date);
                        }
                        update = update
                            .Set(p => p.Description, x.Description)
                            .Set(p => p.ModifiedOn, now)
                            .Set(p => p.JournalEntry, journalEntry);
                        _collection.FindOneAndUpdate(eq => eq.Id == x.Id, update);
                    });
                }
                else
                {
                    // The in-memory rows are changed before rebalancing. Rows that already have an
                    // Id are then updated in place by ReBalanceInsert rather than inserted again.
                    bookOfAccounts.ToList().ForEach(x =>
                    {
                        x.JournalEntry = journalEntry;
                        // PostedDate must be supplied when approving. A null here throws
                        // InvalidOperationException, which the catch turns into FlowDataException.
                        x.PostedDate = PostedDate.Value;
                        x.BookOfAccountStatus = BookOfAccountStatus.Approved;
                        x.ApprovedOn = now;
                        // The journal's serial goes into the index values, so the text filter of
                        // FindBookOfAccountByChartOfAccount can find the row by it.
                        x.BookOfAccountIndex.Add(new BookOfAccountIndex()
                        {
                            Name = "DocumentSerial",
                            Value = journalEntry.DocumentSerial
                        });
                    });

                    ReBalanceInsert(bookOfAccounts);
                }
                return true;
            }
            catch (Exception e)
            {
                Logger.Write(e.ToString());
                throw new FlowDataException(DataExceptionCode.CreateUpdateError, "Update into Mongo Failed with error : " + e.ToString(), e);
            }
        }

        /// <summary>
        /// Sets status, description, ModifiedOn and journal entry on each row by Id without
        /// touching any Balance. Resetting an approved row therefore leaves the balance chain as it
        /// was.
        /// </summary>
        public bool ResetStatus(JournalEntry journalEntry, IList<BookOfAccount> bookOfAccounts, BookOfAccountStatus bookOfAccountStatus)
        {
            try
            {
                var now = DateTime.Now;
                var _collection = _context.Database.GetCollection<BookOfAccount>(MongoDBCollection.BookOfAccounts.ToString());
                bookOfAccounts.ToList().ForEach(x =>
                {
                    var update = Builders<BookOfAccount>.Update.Set(p => p.BookOfAccountStatus, bookOfAccountStatus)
                    .Set(p => p.Description, x.Description)
                    .Set(p => p.ModifiedOn, now)
                    .Set(p => p.JournalEntry, journalEntry);
                    _collection.FindOneAndUpdate(eq => eq.Id == x.Id, update);
                });
                return true;
            }
            catch (Exception e)
            {
                Logger.Write(e.ToString());
                throw new FlowDataException(DataExceptionCode.CreateUpdateError, "ResetStataus into Mongo Failed with error : " + e.ToString(), e);
            }
        }

        /// <summary>
        /// ลบบัญชีแยกประเภท
        /// </summary>
        public bool DeleteBookOfAccount(long companyId, params long[] JournalEntryId)
        {
            // Marks every row of the listed journal entries in the company as Deleted in one
            // UpdateMany, whatever its status. Unlike RebalanceDelete, it does not subtract the
            // rows from later balances. An empty id list matches no row.
            try
            {
                var collection = _context.Database.GetCollection<BookOfAccount>(MongoDBCollection.BookOfAccounts.ToString());
                var filter = Builders<BookOfAccount>.Filter.Eq(eq => eq.CompanyId, companyId);
                filter = filter & Builders<BookOfAccount>.Filter.In(eq => eq.JournalEntryId, JournalEntryId);
                var update = Builders<BookOfAccount>.Update.Set("BookOfAccountStatus", BookOfAccountStatus.Deleted).Set(b => b.ModifiedOn, DateTime.Now);
                collection.UpdateMany(filter, update);
                return true;
            }
            catch (Exception e)
            {
                Logger.Write(e.ToString());
                throw new FlowDataException(DataExceptionCode.CreateUpdateError, "Delete into Mongo Failed with error : " + e.ToString(), e);
            }
        }
        /// <summary>
        /// Adds rows to the balance chain one at a time. Items are sorted by chart of account, then
        /// RowNumber, and each gets its own bulk write, so a later item in the same chart finds the
        /// row just written as its predecessor. PostedDate and ApprovedOn must be set on every
        /// item, since their Values are read.
        /// </summary>
        private void ReBalanceInsert(IList<BookOfAccount> bookOfAccounts, long? voidJournalEntryId = null)
        {
            var BookOfAccountsCollection = _context.Database.GetCollection<BookOfAccount>(MongoDBCollection.BookOfAccounts.ToString());
            var bookOfAccountSort = bookOfAccounts.OrderBy(b => b.ChartOfAccountId).ThenBy(b => b.RowNumber).ToList();

            for (int i = 0; i < bookOfAccountSort.Count; i++)
            {
                // For example, an Assets row crediting 40 gives -40 and debiting 40 gives +40. A
                // row in any other category crediting 40 gives +40 and debiting 40 gives -40.
                decimal value = 0;
                // for asset and experess
                if (bookOfAccountSort[i].ChartOfAccount.Category == ChartOfAccountCategory.Assets ||
                    bookOfAccountSort[i].ChartOfAccount.Category == ChartOfAccountCategory.Expenses)
                {
                    //cr -> neg
                    if (bookOfAccountSort[i].DebitCredit == FinancialTransactionType.Credit)
                    {
                        value = -bookOfAccountSort[i].Value;
                    }
                    else
                    {
                        value = bookOfAccountSort[i].Value;
                    }

                }
                    else
                    {
                    if (bookOfAccountSort[i].DebitCredit == FinancialTransactionType.Debit)
                    {
                        value = -bookOfAccountSort[i].Value;
                    }
                    else
                    {
                        value = bookOfAccountSort[i].Value;
                    }
                }
                // The value is rounded to two places before use, so the stored balance and the
                // increments applied to later rows agree.
                value = ToRounding(value);
                var chartOfAccountId = bookOfAccountSort[i].ChartOfAccountId;
                var companyId = bookOfAccountSort[i].CompanyId;
                var postedDate = bookOfAccountSort[i].PostedDate.Value;
                var approvedOn = bookOfAccountSort[i].ApprovedOn.Value;
                var journalEntryId = bookOfAccountSort[i].JournalEntryId;
                var rowNumber = bookOfAccountSort[i].RowNumber;
                var builder = Builders<BookOfAccount>.Filter;
                // Void rows take this path only when a void journal entry id is given; otherwise
                // they rebalance like any other row.
                if (bookOfAccountSort[i].BookOfAccountStatus == BookOfAccountStatus.Void && voidJournalEntryId != null
                    && voidJournalEntryId.HasValue)
                {
                    BookOfAccount bookOfaccountPre = null;
                    // If the previous sorted item is in the same chart, its Balance was just set
                    // in memory and is used directly.
                    if (i > 0 && bookOfAccountSort[i - 1].ChartOfAccountId == bookOfAccountSort[i].ChartOfAccountId)
                    {
                        bookOfaccountPre = bookOfAccountSort[i - 1];
                    }
                    if (bookOfaccountPre == null)
                    {
                        // Otherwise the starting balance comes from the voided entry's row in this
                        // chart with the highest RowNumber, ties going to the newest CreatedOn. If
                        // none is found, the balance starts from zero.
                        var filterpre = builder.Eq(eq => eq.CompanyId, companyId) &
                                 builder.Gte(eq => eq.BookOfAccountStatus, BookOfAccountStatus.Approved) &
                                 builder.Eq(eq => eq.ChartOfAccountId, chartOfAccountId) &
                                 builder.Eq(eq => eq.JournalEntryId, voidJournalEntryId.Value);
                        var sortpre = Builders<BookOfAccount>.Sort.Descending(s => s.RowNumber).Descending(s => s.CreatedOn);
                        bookOfaccountPre = BookOfAccountsCollection.Find(filterpre).Sort(sortpre).Limit(1).FirstOrDefault();
                    }


                    // Later rows are those posted after this row, or on the same PostedDate with a
                    // later ApprovedOn, or on the same PostedDate and ApprovedOn with a higher
                    // JournalEntryId. Rows of the same journal entry are not included.
                    var filterUpdate = builder.Eq(eq => eq.CompanyId, companyId) &
                    builder.Eq(eq => eq.ChartOfAccountId, chartOfAccountId) &
                    builder.Gte(eq => eq.BookOfAccountStatus, BookOfAccountStatus.Approved) &
                    (builder.Gt(eq => eq.PostedDate, postedDate) |
                    builder.Eq(eq => eq.PostedDate, postedDate) & builder.Gt(eq => eq.ApprovedOn, approvedOn) |
                    builder.Eq(eq => eq.PostedDate, postedDate) & builder.Eq(eq => eq.ApprovedOn, approvedOn) & builder.Gt(eq => eq.JournalEntryId, journalEntryId));


                    // For example, a void value of -100 after a previous balance of 350 stores
                    // 250.
                    bookOfAccountSort[i].Balance = ToRounding(value + (bookOfaccountPre != null ? ToRounding(bookOfaccountPre.Balance) : 0));
                    var updateBalance = Builders<BookOfAccount>.Update.Inc(b => b.Balance, value);

                    List<WriteModel<BookOfAccount>> bulk = new List<WriteModel<BookOfAccount>>();
                    // The insert and the increment of later rows go into one bulk write so they
                    // are sent together.
                    var insertOne = new InsertOneModel<BookOfAccount>(bookOfAccountSort[i]);
                    var updateMany = new UpdateManyModel<BookOfAccount>(
                      filterUpdate, updateBalance);

                    bulk.Add(insertOne);
                    bulk.Add(updateMany);

                    // The token cancels the bulk write if it runs past the configured span. The
                    // using declaration disposes the source when this branch ends.
                    using var cts = new CancellationTokenSource(_cancellationTokenDelay);
                    var ct = cts.Token;
                    BookOfAccountsCollection.BulkWrite(bulk, null, ct);
                }
                else
                {
                    // The predecessor is first sought on the same PostedDate, among Approved rows
                    // that come earlier by ApprovedOn, then JournalEntryId, then RowNumber. This
                    // is how a batch item finds the item written just before it.
                    var filterPrev = builder.Eq(eq => eq.CompanyId, companyId) &
                                builder.Eq(eq => eq.BookOfAccountStatus, BookOfAccountStatus.Approved) &
                                builder.Eq(eq => eq.ChartOfAccountId, chartOfAccountId) &
                                builder.Eq(eq => eq.PostedDate, postedDate) &
                                (builder.Lt(eq => eq.ApprovedOn, approvedOn) |
                                builder.Eq(eq => eq.ApprovedOn, approvedOn) & builder.Lt(eq => eq.JournalEntryId, journalEntryId) |
                                builder.Eq(eq => eq.ApprovedOn, approvedOn) & builder.Eq(eq => eq.JournalEntryId, journalEntryId) & builder.Lt(eq => eq.RowNumber, rowNumber));
                    var sortPrev =
                       Builders<BookOfAccount>.Sort.Descending(s => s.ApprovedOn)
                      .Descending(s => s.JournalEntryId)
                      .Descending(s => s.RowNumber);

                    var bookOfaccountPre = BookOfAccountsCollection.Find(filterPrev).Sort(sortPrev).Limit(1).FirstOrDefault();

                    // check if is adjust in the same date, then run balance by minus with prev update.
                    if (bookOfaccountPre == null)
                    {
                        // The fallback predecessor is the latest Approved row posted on an earlier
                        // date. If none exists, the row starts the chain and its balance is just
                        // its own value.
                        filterPrev = builder.Eq(eq => eq.CompanyId, companyId) &
                              builder.Eq(eq => eq.ChartOfAccountId, chartOfAccountId) &
                              builder.Eq(eq => eq.BookOfAccountStatus, BookOfAccountStatus.Approved) &
                              builder.Lt(eq => eq.PostedDate, postedDate);
                        var sortPrevL =
                           Builders<BookOfAccount>.Sort.Descending(s => s.PostedDate)
                          .Descending(s => s.ApprovedOn)
                          .Descending(s => s.JournalEntryId)
                          .Descending(s => s.RowNumber);

                        bookOfaccountPre = BookOfAccountsCollection.Find(filterPrev).Sort(sortPrevL).Limit(1).FirstOrDefault();
                    }
                    // For example, an Expenses debit of 75.5 after a predecessor balance of 1000
                    // stores 1075.5.
                    bookOfAccountSort[i].Balance = ToRounding(value + (bookOfaccountPre != null ? ToRounding(bookOfaccountPre.Balance) : 0));
                    List<WriteModel<BookOfAccount>> bulkPrev = new List<WriteModel<BookOfAccount>>();
                    // A row that already has an Id, such as one approved through
                    // UpdateBookOfAccountStatus, is updated in place; a row without one is
                    // inserted.
                    if (bookOfAccountSort[i].Id != ObjectId.Empty)
                    {
                        // PostedDate is stored as its date part only.
                        var updateBookOfAccountPrev = Builders<BookOfAccount>.Update.Set(p => p.BookOfAccountStatus, bookOfAccountSort[i].BookOfAccountStatus)
                                .Set(p => p.PostedDate, bookOfAccountSort[i].PostedDate.Value.Date)
                                .Set(p => p.ApprovedOn, bookOfAccountSort[i].ApprovedOn.Value)
                                .Set(p => p.ModifiedOn, DateTime.Now)
                                .Set(p => p.JournalEntry, bookOfAccountSort[i].JournalEntry)
                                .Set(p => p.BookOfAccountIndex, bookOfAccountSort[i].BookOfAccountIndex)
                                .Set(p => p.Balance, bookOfAccountSort[i].Balance);
                        var updateOneModel = new UpdateOneModel<BookOfAccount>(builder.Eq(eq => eq.Id, bookOfAccountSort[i].Id), updateBookOfAccountPrev);
                        bulkPrev.Add(updateOneModel);
                    }
                    else
                    {
                        var insertOnePrev = new InsertOneModel<BookOfAccount>(bookOfAccountSort[i]);
                        bulkPrev.Add(insertOnePrev);
                    }


                    // This uses the same later-row rule as the void path; every such row's Balance
                    // rises by this row's value.
                    var filterUpdate = builder.Eq(eq => eq.CompanyId, companyId) &
                        builder.Eq(eq => eq.ChartOfAccountId, chartOfAccountId) &
                        builder.Gte(eq => eq.BookOfAccountStatus, BookOfAccountStatus.Approved) &
                        (builder.Gt(eq => eq.PostedDate, postedDate) |
                        builder.Eq(eq => eq.PostedDate, postedDate) & builder.Gt(eq => eq.ApprovedOn, approvedOn) |
                        builder.Eq(eq => eq.PostedDate, postedDate) & builder.Eq(eq => eq.ApprovedOn, approvedOn) & builder.Gt(eq => eq.JournalEntryId, journalEntryId));
                    var updateBalance = Builders<BookOfAccount>.Update.Inc(b => b.Balance, value);
                    var updateManyPrev = new UpdateManyModel<BookOfAccount>(
                      filterUpdate, updateBalance);
                    bulkPrev.Add(updateManyPrev);

                    using var ctsPrev = new CancellationTokenSource(_cancellationTokenDelay);
                    var ctPrev = ctsPrev.Token;

                    // The update or insert of this row and the shift of later rows go out in one
                    // bulk write, cancelled after the configured span.
                    BookOfAccountsCollection.BulkWrite(bulkPrev, null, ctPrev);
                }
            }
        }

        private void ReBalanceUpdate(long companyId, long journalEntryId, IList<BookOfAccount> bookOfAccounts)
        {
            // Deletion must run first. It marks the old rows Deleted, so the Approved-only
            // predecessor lookups in ReBalanceInsert cannot find them.
            RebalanceDelete(companyId, journalEntryId);
            ReBalanceInsert(bookOfAccounts);
        }


        /// <summary>
        /// For each row of the journal entry with status Approved or above in enum order, later
        /// rows in its chart have the row's signed value subtracted and the row is marked Deleted.
        /// Each row is handled in its own bulk write.
        /// </summary>
        private void RebalanceDelete(long companyId, long JournalEntryId)
        {
            var BookOfAccountsCollection = _context.Database.GetCollection<BookOfAccount>(MongoDBCollection.BookOfAccounts.ToString());
            List<BookOfAccount> bookOfAccounts;
            var builder = Builders<BookOfAccount>.Filter;
            var filter = builder.Eq(eq => eq.CompanyId, companyId) &
                                builder.Eq(eq => eq.JournalEntryId, JournalEntryId) &
                                builder.Gte(eq => eq.BookOfAccountStatus, BookOfAccountStatus.Approved);
            // All matching rows are loaded before any write, so the loop works on a snapshot. An
            // entry with no such rows writes nothing.
            bookOfAccounts = BookOfAccountsCollection.Find(filter).ToList();
            for (int i = 0; i < bookOfAccounts.Count; i++)
            {
                // The sign rule matches ReBalanceInsert, so subtracting here undoes exactly what
                // was added there. For example, a Liabilities debit of 200 gave -200, and later
                // rows now get +200.
                decimal value = 0;
                if (bookOfAccounts[i].ChartOfAccount.Category == ChartOfAccountCategory.Assets ||
                    bookOfAccounts[i].ChartOfAccount.Category == ChartOfAccountCategory.Expenses)
                {
                    //cr -> neg
                    if (bookOfAccounts[i].DebitCredit == FinancialTransactionType.Credit)
                    {
                        value = -bookOfAccounts[i].Value;
                    }
                    else
                    {
                        value = bookOfAccounts[i].Value;
                    }

                }
                else
                {

                    if (bookOfAccounts[i].DebitCredit == FinancialTransactionType.Debit)
                    {
                        value = -bookOfAccounts[i].Value;
                    }
                    else
                    {
                        value = bookOfAccounts[i].Value;
                    }
                }
                value = ToRounding(value);
                var chartOfAccountId = bookOfAccounts[i].ChartOfAccountId;
                var companyIdChart = bookOfAccounts[i].CompanyId;
                var postedDate = bookOfAccounts[i].PostedDate.Value;
                var approvedOn = bookOfAccounts[i].ApprovedOn.Value;
                var journalentryid = bookOfAccounts[i].JournalEntryId;
                var id = bookOfAccounts[i].Id;
                builder = Builders<BookOfAccount>.Filter;
                // This uses the same later-row rule as in ReBalanceInsert. Rows of this journal
                // entry are excluded, and this loop deletes them too.
                filter = builder.Eq(eq => eq.CompanyId, companyIdChart) &
                builder.Eq(eq => eq.ChartOfAccountId, chartOfAccountId) &
                builder.Gte(eq => eq.BookOfAccountStatus, BookOfAccountStatus.Approved) &
                (builder.Gt(eq => eq.PostedDate, postedDate) |
                builder.Eq(eq => eq.PostedDate, postedDate) & builder.Gt(eq => eq.ApprovedOn, approvedOn) |
                builder.Eq(eq => eq.PostedDate, postedDate) & builder.Eq(eq => eq.ApprovedOn, approvedOn) & builder.Gt(eq => eq.JournalEntryId, journalentryid));
                var updateBalance = Builders<BookOfAccount>.Update.Inc(b => b.Balance, -value);
                List<WriteModel<BookOfAccount>> bulk = new List<WriteModel<BookOfAccount>>();
                var updateMany = new UpdateManyModel<BookOfAccount>(
                  filter, updateBalance);
                bulk.Add(updateMany);

                // The row itself is matched by Id, and only its status and ModifiedOn change; its
                // Balance stays as stored.
                filter = Builders<BookOfAccount>.Filter.Eq(eq => eq.Id, id);
                var updateDeletedrowBookOfAccount = Builders<BookOfAccount>.Update.Set("BookOfAccountStatus", BookOfAccountStatus.Deleted)
                    .Set(b => b.ModifiedOn, DateTime.Now);
                var updateOne = new UpdateOneModel<BookOfAccount>(filter, updateDeletedrowBookOfAccount);
                bulk.Add(updateOne);
                // Each row gets its own token and bulk write, so a failure partway leaves earlier
                // rows already reversed.
                using var cts = new CancellationTokenSource(_cancellationTokenDelay);
                var ct = cts.Token;
                BookOfAccountsCollection.BulkWrite(bulk, null, ct);
            }
        }

        /// <summary>
        /// Rounds to two places with midpoints away from zero: 2.345 becomes 2.35 and -2.345
        /// becomes -2.35. Default banker's rounding would give 2.34 and -2.34.
        /// </summary>
        private decimal ToRounding(decimal amount, int decimalplace = 2)
        {
            return Math.Round(amount, decimalplace, MidpointRounding.AwayFromZero);
        }
    }
}
