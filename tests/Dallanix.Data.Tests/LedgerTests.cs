/*
 * Tests the ledger handlers and SQL functions on a new SQL database seeded with companies 1 and 2
 * and user 1. Journal entries are saved through JournalEntryDataHandler and their ledger lines
 * through a BookOfAccountMongoHandler, and GetList returns each entry with its lines. The
 * chart-of-account list and the VAT and business-category functions are checked against rows
 * inserted by hand.
 */
using System;
using System.Linq;
using Dallanix.Data.Handlers;
using Xunit;

namespace Dallanix.Data.Tests
{
    public class LedgerTests
    {
        static InvoicingEntities NewLedgerDatabase()
        {
            var db = TestServices.NewDatabase();
            // Companies 1 and 2 and user 1 exist so that the CompanyId, CreatedBy and ModifiedBy
            // of saved rows point at real rows.
            db.Database.ExecuteSqlCommand("INSERT INTO Company (Id, CompanyType, VATRate, CreatedOn) VALUES (1, 0, 7, '2024-01-01'), (2, 0, 7, '2024-01-01'); INSERT INTO User (Id) VALUES (1)");
            return db;
        }

        static JournalEntry Journal(long companyId, string serial, DocumentTypes type, JournalEntryStatus status)
        {
            return new JournalEntry { CompanyId = companyId, DocumentSerial = serial, DocumentType = type, Status = status, DocumentDate = new DateTime(2024, 1, 10), CreatedBy = 1, ModifiedBy = 1 };
        }

        static ChartOfAccount Account(long companyId, string code, bool isFolder = false, bool isDelete = false)
        {
            return new ChartOfAccount { CompanyId = companyId, Code = code, NameLocal = "Account " + code, IsFolder = isFolder, IsDelete = isDelete };
        }

        [Fact]
        public void JournalEntriesListWithTheirLedgerLines()
        {
            using (var db = NewLedgerDatabase())
            {
                var books = new BookOfAccountMongoHandler(TestServices.NewMongo());
                var handler = new JournalEntryDataHandler(db, books);
                var sale = Journal(1, "JV-1", DocumentTypes.Invoice, JournalEntryStatus.Approved);
                var voided = Journal(1, "JV-2", DocumentTypes.Receipt, JournalEntryStatus.void_);
                handler.Save(CreateUpdateMode.Add, sale, voided, Journal(1, "JV-3", DocumentTypes.Invoice, JournalEntryStatus.Delete), Journal(2, "JV-4", DocumentTypes.Invoice, JournalEntryStatus.Approved));
                // The lines are given with row numbers 2 and then 1, so the list's ordering can be
                // checked.
                books.SaveBookOfAccount(
                    BookOfAccountTests.Row(sale.Id, 10, BookOfAccountTests.Sales, FinancialTransactionType.Credit, 1070.505m, 2),
                    BookOfAccountTests.Row(sale.Id, 10, BookOfAccountTests.Cash, FinancialTransactionType.Debit, 1070.505m, 1));

                // Only company 1: the deleted JV-3 is left out, while the void JV-2 stays.
                var all = handler.GetList(1, null, null, null);
                Assert.Equal(new[] { "JV-1", "JV-2" }, all.Select(j => j.DocumentSerial).OrderBy(s => s));
                var lines = all.Single(j => j.Id == sale.Id).BookOfAccounts;
                Assert.Equal(new[] { 1, 2 }, lines.Select(l => l.RowNumber));
                // 1070.505 comes back as 1070.51, so the half rounds up; rounding half to even
                // would give 1070.50.
                Assert.Equal(new[] { 1070.51m, 1070.51m }, lines.Select(l => l.Balance));
                Assert.Empty(all.Single(j => j.Id == voided.Id).BookOfAccounts);

                Assert.Equal(voided.Id, handler.GetList(1, JournalEntryStatus.void_, null, null).Single().Id);
                Assert.Equal(sale.Id, handler.GetList(1, null, sale.Id, DocumentTypes.Invoice).Single().Id);
                // The voided entry is a Receipt, so its id combined with type Invoice finds
                // nothing.
                Assert.Empty(handler.GetList(1, null, voided.Id, DocumentTypes.Invoice));
                // The Mongo handler is not inside the using, so it is disposed explicitly.
                books.Dispose();
            }
        }

        [Fact]
        public void ChartOfAccountListHoldsLiveLeafAccountsByCodeDescendingPaged()
        {
            using (var db = NewLedgerDatabase())
            {
                var handler = new ChartOfAccountDataHandler(db);
                handler.Save(CreateUpdateMode.Add, Account(1, "1100"), Account(1, "4100"), Account(1, "1200"), Account(1, "1000", isFolder: true),
                    Account(1, "2100", isDelete: true), Account(2, "3100"));

                // The folder 1000, the deleted 2100 and company 2's 3100 are left out, and the
                // rest come in descending code order.
                Assert.Equal(new[] { "4100", "1200", "1100" }, handler.GetList(1).Select(c => c.Code));
                // With both paging values at 2, only 1100 remains, the third code, which is what a
                // second page of two holds. With one value given, nothing is cut.
                Assert.Equal(new[] { "1100" }, handler.GetList(1, 2, 2).Select(c => c.Code));
                Assert.Equal(3, handler.GetList(1, 2).Count);
            }
        }

        [Fact]
        public void SqlFunctionsGiveVatAndTheCompanysBusinessCategories()
        {
            using (var db = NewLedgerDatabase())
            {
                // Worked numbers: with VAT included, 107 × 7 / 107 = 7; without it, 250 × 7 / 100
                // = 17.5. For 1.07 included the result, 0.07, is compared to five places because
                // it is a float.
                Assert.Equal(7f, db.DbGetVatValue(107m, true, 7));
                Assert.Equal(17.5f, db.DbGetVatValue(250m, false, 7));
                Assert.Equal(0.07f, db.DbGetVatValue(1.07m, true, 7).Value, 5);

                // Category 2 is a GL-system category with code 9, which matches company 1's
                // SystemChartOfAccount row. Category 3 has no credit account, 4 is deleted, and 5
                // is linked only to company 2.
                db.Database.ExecuteSqlCommand(@"INSERT INTO ChartOfAccount (Id, CompanyId, Code, NameLocal, Category, IsFolder, IsBank, IsReceivable, Modifiedby, Left, Right, IsDefault)
                    VALUES (1, 1, '1100', 'Cash', 0, 0, 0, 0, 1, 0, 0, 0), (2, 1, '2100', 'Payable', 1, 0, 0, 0, 1, 0, 0, 0), (3, 1, '5100', 'Rent', 4, 0, 0, 0, 1, 0, 0, 0), (4, 1, '5200', 'Fuel', 4, 0, 0, 0, 1, 0, 0, 0);
                    INSERT INTO SystemChartOfAccount (ChartOfAccountId, CompanyId, SystemCode, ChartOfAccountIdCredit) VALUES (4, 1, 9, 2);
                    INSERT INTO ExpenseCategory (Id, Name, NameForeign, IsShare, IsDelete, IsGLSystem, SystemCode, ChartOfAccountId, ChartOfAccountIdCredit)
                    VALUES (1, 'Rent', 'Loyer', 0, 0, 0, NULL, 3, 1), (2, 'Fuel', NULL, 0, 0, 1, 9, 3, 1), (3, 'Office', NULL, 0, 0, 0, NULL, 3, NULL), (4, 'Old', NULL, 0, 1, 0, NULL, 3, 1), (5, 'Other', NULL, 0, 0, 0, NULL, 3, 1);
                    INSERT INTO CompanyExpenseCategory (CompanyId, ExpenseCategoryId) VALUES (1, 1), (1, 2), (1, 3), (1, 4), (2, 5);");

                var categories = db.GetBusinessCategoryView(1).OrderBy(v => v.CategoryId).ToList();
                Assert.Equal(new long?[] { 1, 2, 3 }, categories.Select(v => v.CategoryId));
                // Rent uses its own accounts, 5100 and 1100. Fuel takes 5200 and 2100 from the
                // system row instead of its own accounts. Office, which has no credit account,
                // uses its debit account on both sides.
                Assert.Equal(new[] { "5100>1100", "5200>2100", "5100>5100" }, categories.Select(v => v.DebitCode + ">" + v.CreditCode));
                // Account 2100 was inserted with category 1 and reads back as Liabilities.
                Assert.Equal(ChartOfAccountCategory.Liabilities, categories[1].CreditCategory);
                // Keywords joins the local name, the foreign name, the debit code and the credit
                // code with spaces.
                Assert.Equal("Rent Loyer 5100 1100", categories[0].Keywords);
                Assert.Equal("Fuel", db.GetBusinessCategoryView(1).Where(v => v.SystemCode == 9).Select(v => v.CategoryNameLocal).Single());
            }
        }
    }
}
