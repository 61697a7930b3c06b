/*
 * Contract for storing and querying BookOfAccount records through a ledger Mongo context, keyed by
 * company and journal entry id. Callers save, update, void or delete the records of a journal
 * entry, or change their status. They read records back by entry, by chart of account with paging
 * and sorting, or by raw filter. They can also read balances at a fiscal year end or sums over a
 * date range.
 */
using Core.Interface;
using Dallanix.Data.Models.Mongo;
using Dallanix.Data.Models.SimpleModel;
using System;
using System.Collections.Generic;

namespace Dallanix.Data.Interfaces
{
    public interface IBookOfAccountMongoHandler
    {
        /// <summary>
        /// Accessors the error.
        /// </summary>
        /// <returns></returns>
        IGLMongoDBContext Context();
        
        /// <summary>
        /// Takes the company and any number of journal entry ids, and reports the outcome as a
        /// bool.
        /// </summary>
        bool DeleteBookOfAccount(long companyId, params long[] JournalEntryId);

        /// <summary>
        /// Dispose Total DB Context, should be called right before send back. Should always wrap with using.
        /// </summary>
        void Dispose();

        List<BookOfAccount> FindBalance(long companyId,DateTime fiscalYearEnd);

        /// <summary>
        /// companyId is nullable in both FindBookOfAccount overloads, unlike the other methods, and
        /// sortBy defaults to null.
        /// </summary>
        List<BookOfAccount> FindBookOfAccount(long? companyId, List<SortBookOfAccount> sortBy = null, params long[] JournalEntryId);

        List<BookOfAccount> FindBookOfAccount(long? companyId, params long[] JournalEntryId);
        
        /// <summary>
        /// chartOfAccountId is an int here while the other ids are long; filter defaults to empty,
        /// paging to null and includedVoid to false.
        /// </summary>
        SimpleList<BookOfAccount> FindBookOfAccountByChartOfAccount(int chartOfAccountId, long companyId, string filter = "", int? pageNumber = null, int? pageSize = null, bool includedVoid = false, List<SortBookOfAccount> sortBy = null);
        
        List<BookOfAccount> FindList(MongoDB.Driver.FilterDefinition<BookOfAccount> filter, int limitRow = 0);
        
        bool ResetStatus(JournalEntry journalEntry, IList<BookOfAccount> bookOfAccounts, BookOfAccountStatus bookOfAccountStatus);
        
        /// <summary>
        /// Overload that also takes the id of a journal entry being voided alongside the records to
        /// save.
        /// </summary>
        bool SaveBookOfAccount(long voidJournalEntryId, params BookOfAccount[] _items);

        /// <summary>
        /// Saves the item entity.
        /// </summary>
        /// <param name="_items">The items.</param>
        /// <returns></returns>
        bool SaveBookOfAccount(params BookOfAccount[] _items);

        /// <summary>
        /// Sums over a start and end date; the params array lets callers pass no journal entries to
        /// exclude.
        /// </summary>
        List<BookOfAccount> SumChartOfAccount(long companyId, DateTime startDate, DateTime endDate, params long[] excludeJournalEntryId);

        bool UpdateBookOfAccount(long companyId, long journalEntryId, params BookOfAccount[] _items);

        /// <summary>
        /// Like ResetStatus, but takes the target status and an optional posted date.
        /// </summary>
        bool UpdateBookOfAccountStatus(JournalEntry journalEntry, IList<BookOfAccount> bookOfAccounts, BookOfAccountStatus bookOfAccountStatus, DateTime? PostedDate = null);
        
        bool VoidBookOfAccount(long companyId, long journalEntryId);
    }
}
