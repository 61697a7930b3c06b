/*
 * Tests BookOfAccountMongoHandler on a Mongo store from TestServices.NewMongo by posting two-row
 * journal entries in company 1 that move Cash and Sales in opposite directions. Row and Entry
 * build the rows, and Balances reads them back entry by entry. The tests check the running Balance
 * stored on each row after saves, updates, voids, deletes and status changes. They also check
 * closing balances, sums per account and side, signed rounding by category, and cancellation of
 * the bulk write. Each test disposes its handler at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dallanix.Data.Exceptions;
using Dallanix.Data.Handlers;
using Dallanix.Data.Models.Mongo;
using MongoDB.Driver;
using Xunit;

namespace Dallanix.Data.Tests
{
    public class BookOfAccountTests
    {
        /// <summary>
        /// Cash is an Assets account, where a debit counts as positive, and Sales is a Revenue
        /// account, where a credit counts as positive. Since Entry puts equal values on opposite
        /// sides, both accounts show the same balances in the first test.
        /// </summary>
        internal static readonly ChartOfAccount Cash = new ChartOfAccount { Id = 10, Code = "1100", Category = ChartOfAccountCategory.Assets };
        internal static readonly ChartOfAccount Sales = new ChartOfAccount { Id = 20, Code = "4100", Category = ChartOfAccountCategory.Revenue };
        /// <summary>
        /// Row adds the entry number to this time in minutes, so entry 3 is approved at 09:03 and a
        /// higher entry number is always approved later.
        /// </summary>
        static readonly DateTime Approved = new DateTime(2024, 2, 1, 9, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Each row is posted at midnight UTC on the given January 2024 day and carries one
        /// Reference index holding jv- plus the entry number. The jv-1 and jv-2 searches in the
        /// third test find rows through that index.
        /// </summary>
        internal static BookOfAccount Row(long je, int day, ChartOfAccount account, FinancialTransactionType side, decimal value, int rowNumber,
            BookOfAccountStatus status = BookOfAccountStatus.Approved)
        {
            return new BookOfAccount
            {
                CompanyId = 1, JournalEntryId = je, ChartOfAccountId = account.Id, ChartOfAccount = account, DebitCredit = side, Value = value,
                RowNumber = rowNumber, BookOfAccountStatus = status, PostedDate = new DateTime(2024, 1, day, 0, 0, 0, DateTimeKind.Utc),
                ApprovedOn = Approved.AddMinutes(je), CreatedOn = Approved, Description = "entry " + je,
                BookOfAccountIndex = new List<BookOfAccountIndex> { new BookOfAccountIndex { Name = "Reference", Value = "jv-" + je } }
            };
        }

        /// <summary>
        /// Row 1 puts the value on Cash on cashSide and row 2 puts the same value on Sales on the
        /// other side, with a shared date and status, so each entry balances.
        /// </summary>
        static BookOfAccount[] Entry(long je, int day, decimal value, FinancialTransactionType cashSide = FinancialTransactionType.Debit,
            BookOfAccountStatus status = BookOfAccountStatus.Approved)
        {
            var salesSide = cashSide == FinancialTransactionType.Debit ? FinancialTransactionType.Credit : FinancialTransactionType.Debit;
            return new[] { Row(je, day, Cash, cashSide, value, 1, status), Row(je, day, Sales, salesSide, value, 2, status) };
        }

        // Balance of the account's live row of each entry, in entry order.
        static decimal[] Balances(BookOfAccountMongoHandler handler, long account, params long[] entries)
        {
            // All listed entries are fetched in one call. Single then throws unless each listed
            // entry has exactly one returned row on the account.
            var rows = handler.FindBookOfAccount(1, entries);
            return entries.Select(je => rows.Single(r => r.JournalEntryId == je && r.ChartOfAccountId == account).Balance).ToArray();
        }

        [Fact]
        public void ApprovedPostingsKeepRunningBalancesSumsAndClosingBalances()
        {
            var handler = new BookOfAccountMongoHandler(TestServices.NewMongo());
            // Balances are rounded to two places away from zero, so 100.005 is stored as 100.01.
            Assert.True(handler.SaveBookOfAccount(Entry(1, 10, 100.005m)));
            handler.SaveBookOfAccount(Entry(2, 20, 50m));
            // Back-dated: its balance starts from entry 1, and entry 2 moves by -20.00.
            handler.SaveBookOfAccount(Entry(3, 15, 20.004m, FinancialTransactionType.Credit));

            // Traced: entry 1 gives 100.01. Entry 3, dated day 15, subtracts 20.004 rounded to
            // 20.00, giving 80.01. Entry 2 on day 20 had 150.01 and drops by the same 20.00 to
            // 130.01.
            Assert.Equal(new[] { 100.01m, 80.01m, 130.01m }, Balances(handler, Cash.Id, 1, 3, 2));
            Assert.Equal(new[] { 100.01m, 80.01m, 130.01m }, Balances(handler, Sales.Id, 1, 3, 2));

            // On 16 January the latest row is entry 3 from day 15, which is why Cash closes at
            // 80.01 and Sales reports entry 3. By 31 January, entry 2 makes Cash 130.01.
            var closing = handler.FindBalance(1, new DateTime(2024, 1, 16, 0, 0, 0, DateTimeKind.Utc));
            Assert.Equal(80.01m, closing.Single(b => b.ChartOfAccountId == Cash.Id).Balance);
            Assert.Equal(3, closing.Single(b => b.ChartOfAccountId == Sales.Id).JournalEntryId);
            Assert.Equal(130.01m, handler.FindBalance(1, new DateTime(2024, 1, 31, 0, 0, 0, DateTimeKind.Utc)).Single(b => b.ChartOfAccountId == Cash.Id).Balance);

            // Sums of the unrounded values per account and side, entry 2 left out.
            var sums = handler.SumChartOfAccount(1, new DateTime(2024, 1, 1), new DateTime(2024, 1, 31), 2);
            // Four groups remain from entries 1 and 3: Cash debit 100.005, Cash credit 20.004,
            // Sales credit 100.005 and Sales debit 20.004. Unlike Balance, they keep the third
            // decimal.
            Assert.Equal(4, sums.Count);
            Assert.Equal(100.005m, sums.Single(s => s.ChartOfAccountId == Cash.Id && s.DebitCredit == FinancialTransactionType.Debit).Value);
            Assert.Equal(20.004m, sums.Single(s => s.ChartOfAccountId == Sales.Id && s.DebitCredit == FinancialTransactionType.Debit).Value);
            handler.Dispose();
        }

        [Fact]
        public void UpdateVoidAndDeleteMoveLaterBalances()
        {
            var handler = new BookOfAccountMongoHandler(TestServices.NewMongo());
            handler.SaveBookOfAccount(Entry(1, 10, 100m));
            handler.SaveBookOfAccount(Entry(2, 20, 50m));
            handler.SaveBookOfAccount(Entry(3, 15, 20m, FinancialTransactionType.Credit));

            // Entry 3 becomes a 30.50 credit. Cash is then 100 - 30.5 = 69.5, and entry 2 moves
            // from its earlier 130 to 150 - 30.5 = 119.5.
            Assert.True(handler.UpdateBookOfAccount(1, 3, Entry(3, 15, 30.5m, FinancialTransactionType.Credit)));
            Assert.Equal(new[] { 100m, 69.5m, 119.5m }, Balances(handler, Cash.Id, 1, 3, 2));

            // Once entry 3 is voided, its amount stops counting, so entry 2 goes back to 100 + 50
            // = 150.
            Assert.True(handler.VoidBookOfAccount(1, 3));
            Assert.Equal(new[] { 100m, 150m }, Balances(handler, Cash.Id, 1, 2));

            // Entry 4 voids entry 1 on its date: it starts from entry 1's balance, later rows move by -100.
            var reversal = Entry(4, 10, 100m, FinancialTransactionType.Credit, BookOfAccountStatus.Void);
            Assert.True(handler.SaveBookOfAccount(1, reversal));
            // Traced: the reversal starts from entry 1's 100 and credits Cash 100, giving 0. Entry
            // 2 goes from 150 to 50.
            Assert.Equal(new[] { 100m, 0m, 50m }, Balances(handler, Cash.Id, 1, 4, 2));

            // Delete marks rows Deleted without moving other balances.
            Assert.True(handler.DeleteBookOfAccount(1, 4));
            // Entry 2 keeps the 50 it had after the reversal. The next check finds only two Cash
            // rows among entries 1, 4 and 2, so the deleted entry 4 is no longer returned.
            Assert.Equal(new[] { 100m, 50m }, Balances(handler, Cash.Id, 1, 2));
            Assert.Equal(2, handler.FindBookOfAccount(1, 1, 4, 2).Count(r => r.ChartOfAccountId == Cash.Id));
            handler.Dispose();
        }

        [Fact]
        public void DraftsAreApprovedVoidedResetAndFoundByAccount()
        {
            var handler = new BookOfAccountMongoHandler(TestServices.NewMongo());
            handler.SaveBookOfAccount(Entry(1, 10, 100m));
            // This Saved draft is dated 5 January, before entry 1.
            var draft = Entry(2, 5, 40m, status: BookOfAccountStatus.Saved);
            handler.SaveBookOfAccount(draft);
            // The total counts only entry 1 on Cash, so the Saved draft is not listed. Passing
            // null as the search text gives the same count.
            Assert.Equal(1, handler.FindBookOfAccountByChartOfAccount((int)Cash.Id, 1).Total);
            Assert.Equal(1, handler.FindBookOfAccountByChartOfAccount((int)Cash.Id, 1, null).Total);

            var journal = new JournalEntry { Id = 2, DocumentSerial = "JV-0002" };
            // Approving the draft on 5 January places it before entry 1 in the running balance: it
            // opens at 40, and entry 1 moves from 100 to 140. Approval also adds a DocumentSerial
            // index holding the journal's serial.
            Assert.True(handler.UpdateBookOfAccountStatus(journal, draft, BookOfAccountStatus.Approved, new DateTime(2024, 1, 5, 0, 0, 0, DateTimeKind.Utc)));
            Assert.Equal(new[] { 40m, 140m }, Balances(handler, Cash.Id, 2, 1));
            var approved = handler.FindBookOfAccount(1, 2).Single(r => r.ChartOfAccountId == Cash.Id);
            Assert.Equal(BookOfAccountStatus.Approved, approved.BookOfAccountStatus);
            Assert.Equal("JV-0002", approved.BookOfAccountIndex.Single(i => i.Name == "DocumentSerial").Value);
            // FindList takes a raw Mongo filter, and both rows of entry 2 match it. In the second
            // call, the extra argument 1 leaves a single row out of the four in company 1.
            Assert.Equal(2, handler.FindList(Builders<BookOfAccount>.Filter.Eq(b => b.JournalEntryId, 2)).Count);
            Assert.Single(handler.FindList(Builders<BookOfAccount>.Filter.Eq(b => b.CompanyId, 1), 1));

            // Only the Cash row of entry 2, as read back after approval, is voided.
            Assert.True(handler.UpdateBookOfAccountStatus(journal, new[] { approved }, BookOfAccountStatus.Void));
            // JV- finds entry 1 through its jv-1 reference and entry 2 through its JV-0002 serial,
            // so the search ignores case. The voided row is counted, giving a Total of 2, while
            // the one-row page holds entry 2, which sorts first by descending JournalEntryId.
            var page = handler.FindBookOfAccountByChartOfAccount((int)Cash.Id, 1, "JV-", 1, 1, true,
                new List<SortBookOfAccount> { new SortBookOfAccount { Name = "JournalEntryId", SortDirection = -1 } });
            Assert.Equal(2, page.Total);
            Assert.Equal(2, page.List.Single().JournalEntryId);
            Assert.Equal(BookOfAccountStatus.Void, page.List.Single().BookOfAccountStatus);
            // Without the flag the voided entry 2 drops out: jv-1 still finds entry 1, but jv-2
            // finds nothing.
            Assert.Equal(1, handler.FindBookOfAccountByChartOfAccount((int)Cash.Id, 1, "jv-1").Total);
            Assert.Equal(0, handler.FindBookOfAccountByChartOfAccount((int)Cash.Id, 1, "jv-2").Total);

            // Once reset to Saved, entry 2 stays hidden even with includedVoid, just as the Saved
            // draft was left out of the first count.
            Assert.True(handler.ResetStatus(journal, new[] { approved }, BookOfAccountStatus.Saved));
            Assert.Equal(0, handler.FindBookOfAccountByChartOfAccount((int)Cash.Id, 1, "jv-2", includedVoid: true).Total);
            handler.Dispose();
        }

        [Fact]
        public void SignedValueFollowsCategoryAndRoundsAwayFromZero()
        {
            var handler = new BookOfAccountMongoHandler(TestServices.NewMongo());
            // Each case gives a category, a side, a value and the expected balance. Assets and
            // Expenses count debits as positive, while Liabilities, Equity and Revenue count
            // credits as positive. Rounding to two places goes away from zero, so 0.125 becomes
            // 0.13 and 0.004 becomes 0.
            var cases = new[]
            {
                (ChartOfAccountCategory.Assets, FinancialTransactionType.Debit, 2.345m, 2.35m),
                (ChartOfAccountCategory.Assets, FinancialTransactionType.Credit, 2.345m, -2.35m),
                (ChartOfAccountCategory.Expenses, FinancialTransactionType.Credit, 0.125m, -0.13m),
                (ChartOfAccountCategory.Expenses, FinancialTransactionType.Debit, 0.004m, 0m),
                (ChartOfAccountCategory.Liabilities, FinancialTransactionType.Debit, 2.345m, -2.35m),
                (ChartOfAccountCategory.Equity, FinancialTransactionType.Credit, 1.005m, 1.01m),
                (ChartOfAccountCategory.Revenue, FinancialTransactionType.Debit, 1234567.895m, -1234567.9m),
            };
            // Each case gets its own account with id 100 plus its index, so each stored Balance is
            // that single row's signed, rounded value. The seven rows share entry 1 and do not
            // balance.
            var rows = cases.Select((c, i) => Row(1, 10, new ChartOfAccount { Id = 100 + i, Category = c.Item1 }, c.Item2, c.Item3, i)).ToArray();
            handler.SaveBookOfAccount(rows);
            var stored = handler.FindBookOfAccount(1, 1);
            // The comparison follows case order by looking up each row's account among the stored
            // rows.
            Assert.Equal(cases.Select(c => c.Item4), rows.Select(r => stored.Single(s => s.ChartOfAccountId == r.ChartOfAccountId).Balance));
            handler.Dispose();
        }

        [Fact]
        public void BulkWriteIsCancelledAfterTheSettingsDelay()
        {
            // The setting is 0 while the handler is built and 30 afterwards. The save must then
            // fail with a FlowDataException that wraps an OperationCanceledException, leaving no
            // row of entry 1 stored.
            TestServices.SetAppSetting("GLMongodbCancellationToken", "0");
            var handler = new BookOfAccountMongoHandler(TestServices.NewMongo());
            TestServices.SetAppSetting("GLMongodbCancellationToken", "30");
            var error = Assert.Throws<FlowDataException>(() => handler.SaveBookOfAccount(Entry(1, 10, 100m)));
            Assert.IsAssignableFrom<OperationCanceledException>(error.InnerException);
            Assert.Empty(handler.FindBookOfAccount(1, 1));
            handler.Dispose();
        }
    }
}
