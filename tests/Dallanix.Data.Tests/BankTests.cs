/*
 * Checks the bank data handlers against a fresh database and the formatting and JSON extensions on
 * banks, accounts and statement transactions. The account test adds a company and two banks
 * straight through the context. It then adds, refuses, lists and updates accounts through a
 * handler sharing that context. A separate context reads back the stored rows. The format tests
 * pin the 3-1-5-rest grouping of account numbers, and the last test pins which statement
 * transactions count as duplicates.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Dallanix.Data;
using Dallanix.Data.Exceptions;
using Dallanix.Data.Extensions;
using Dallanix.Data.Handlers;
using Dallanix.Data.Models.Mongo;
using MongoDB.Bson;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Dallanix.Data.Tests
{
    public class BankTests
    {
        [Fact]
        public void BanksAreSavedFoundAndDeleted()
        {
            // Only the fresh database is needed here; the handler below is built without this
            // context, so the context is disposed at once.
            TestServices.NewDatabase().Dispose();
            var handler = new BankDataHandler();
            var scb = new Bank { Name = "Siam Commercial", BankCode = "SCB", CountryCode = "TH" };
            handler.Save(CreateUpdateMode.Add, new Bank { Name = "Kasikorn", BankCode = "KBANK", CountryCode = "TH" }, scb, new Bank { Name = "Citibank", BankCode = "CITI", CountryCode = "US" });

            // The code is asked in lower case and still finds KBANK, so the lookup ignores case.
            Bank kbank = handler.FindBankByCode("kbank");
            Assert.Equal("Kasikorn", kbank.Name);
            Assert.Equal(scb.Id, handler.Find(b => b.BankCode == "SCB").Id);
            Assert.Equal("Citibank", handler.FindActive(b => b.CountryCode == "US").Name);
            Assert.Equal(new[] { "KBANK", "SCB" }, handler.FindList(b => b.CountryCode == "TH").Select(b => b.BankCode).OrderBy(c => c).ToArray());

            handler.Delete(kbank);
            Assert.Null(handler.FindBankByCode("KBANK"));
            // Of the three banks saved, one is deleted and two remain.
            Assert.Equal(2, handler.FindList(b => true).Count);
            handler.Dispose();
        }

        [Fact]
        public void CompanyBankAccountsAreAddedListedUpdatedAndRefusedTwice()
        {
            var db = TestServices.NewDatabase();
            db.Company.Add(new Company { NameLocal = "Shop", CreatedOn = DateTime.Now });
            db.Bank.Add(new Bank { Name = "Siam Commercial", BankCode = "SCB" });
            db.Bank.Add(new Bank { Name = "Kasikorn", BankCode = "KBANK" });
            db.SaveChanges();
            int scb = db.Bank.Single(b => b.BankCode == "SCB").Id, kbank = db.Bank.Single(b => b.BankCode == "KBANK").Id;

            var handler = new BankDataHandler(db);
            Company company = db.Company.Include(c => c.BankAccount).Single();
            // The result is read as JSON through an Identifier object holding Success and the
            // saved AccountNumber.
            var result = JObject.FromObject(handler.SaveUpdateBankAccount(new BankAccount { BankId = scb, AccountNumber = "1112223334", AccountName = "Shop" }, CreateUpdateMode.Add, company));
            Assert.True((bool)result["Identifier"]["Success"]);
            Assert.Equal("1112223334", (string)result["Identifier"]["AccountNumber"]);
            // The same account number under a different bank is accepted.
            handler.SaveUpdateBankAccount(new BankAccount { BankId = kbank, AccountNumber = "1112223334" }, CreateUpdateMode.Add, company);

            // The same number under the same bank again is refused with the AccountAlreadyExists
            // code.
            var error = Assert.Throws<FlowDataException>(() => handler.SaveUpdateBankAccount(new BankAccount { BankId = scb, AccountNumber = "1112223334" }, CreateUpdateMode.Add, company));
            Assert.Equal((int)BankExceptionCode.AccountAlreadyExists, error.Code);

            Assert.Equal(new[] { kbank, scb }, handler.FindBankAccount(company).Select(a => a.BankId).ToArray());
            BankAccount account = handler.FindBankAccount(company, "1112223334", scb);
            account.Branch = "Silom";
            handler.SaveUpdateBankAccount(account, CreateUpdateMode.Update, company);
            handler.Dispose();

            // A new context reads from the database, so the count and Branch reflect what was
            // actually saved.
            using (var check = new InvoicingEntities())
            {
                Assert.Equal(2, check.BankAccount.Count(a => a.CompanyId == company.Id));
                Assert.Equal("Silom", check.BankAccount.Single(a => a.BankId == scb).Branch);
            }
        }

        [Theory]
        [InlineData("123456789012", "123-4-56789-012")]
        [InlineData("12345", "12345")]
        public void FormatBankAccountGroupsThreeOneFiveRest(string number, string expected)
        {
            // The twelve digits 123456789012 split into 123, 4, 56789 and the remaining 012; the
            // five-digit 12345 comes back unchanged.
            Assert.Equal(expected, number.FormatBankAccount(1));
        }

        [Theory]
        [InlineData("0123456789", "012-3-45678-9")]
        [InlineData("12345abcde", "12345abcde")]
        [InlineData(null, "-")]
        public void ToFormatBankAccountNumberKeepsLeadingZerosAndSkipsNonDigits(string number, string expected)
        {
            // The leading zero of 0123456789 survives (012-3-45678-9), a number with letters comes
            // back as given, and null gives "-".
            Assert.Equal(expected, number.ToFormatBankAccountNumber());
        }

        [Fact]
        public void BankListsGiveTokenJsonSelectItemsAndBalanceText()
        {
            var kbank = new Bank { Id = 4, Name = "Kasikorn", BankCode = "KBANK", CountryCode = "TH" };
            // A bank's token JSON has lower-case keys id, name and countrycode.
            Assert.Equal("[{\"id\":4,\"name\":\"Kasikorn\",\"countrycode\":\"TH\"}]", new List<Bank> { kbank }.ToTokenInputJsonString());

            var account = new BankAccount { BankId = 4, Bank = kbank, AccountNumber = "1234567890", AccountName = "Shop", AccountType = BankAccountType.SavingAccount, Branch = "Silom", OutstandingBalance = 150.25m };
            var accounts = new List<BankAccount> { account };
            var item = accounts.ToTokenCustomSelectItem().Single();
            // The select value joins BankId and AccountNumber with an underscore, 4 and 1234567890
            // giving 4_1234567890.
            Assert.Equal("4_1234567890", item.Value);
            // The text is the account type's label followed by the formatted number.
            Assert.Equal("Savings account - 123-4-56789-0", item.Text);

            var list = JArray.Parse(accounts.ToTokenInputJsonString());
            Assert.Equal("4_1234567890", (string)list[0]["id"]);
            Assert.Equal("Silom", (string)list[0]["branch"]);
            // The list JSON leaves out the balance, while the single-account JSON below carries it
            // with the account type as a number.
            Assert.Null(list[0]["outstandingBalance"]);
            var single = JObject.Parse(account.ToTokenInputJsonString());
            Assert.Equal(150.25m, (decimal)single["outstandingBalance"]);
            Assert.Equal((int)BankAccountType.SavingAccount, (int)single["accountType"]);

            // A KBANK account's balance text says the bank reported it; an SCB account's says it
            // comes from recorded transactions.
            Assert.Equal("Balance as reported by KBank", account.GetBalanceDescription());
            account.Bank = new Bank { BankCode = "SCB" };
            Assert.Equal("Balance from the transactions recorded in the system", account.GetBalanceDescription());
        }

        [Fact]
        public void StatementTransactionsDedupAndGiveJson()
        {
            Func<TimeSpan, decimal, MongoStatementTransaction> tx = (time, amount) => new MongoStatementTransaction
            {
                Id = ObjectId.GenerateNewId(), Date = new DateTime(2024, 3, 2), Time = time, Amount = amount,
                TransactionType = (BankingTransactionType)1, MnemonicCode = "TR", Description = "x"
            };
            var transactions = new List<MongoStatementTransaction>
            {
                tx(new TimeSpan(14, 30, 0), 100m), tx(new TimeSpan(14, 30, 0), 100m), tx(new TimeSpan(15, 0, 0), 100m), tx(new TimeSpan(14, 30, 0), 90m)
            };
            // The same day at another time of day is the same transaction.
            transactions[1].Date = new DateTime(2024, 3, 2, 9, 0, 0);
            // Of the four transactions, the first two match despite different times of day in
            // Date, the third differs in Time and the fourth in Amount, leaving 3.
            Assert.Equal(3, transactions.Distinct(new MongoStatementTransactionEqualityComparer()).Count());
            // Transactions with no mnemonic code dedup as well.
            var noCode = new[] { tx(new TimeSpan(8, 0, 0), 5m), tx(new TimeSpan(8, 0, 0), 5m) };
            noCode[0].MnemonicCode = noCode[1].MnemonicCode = null;
            Assert.Single(noCode.Distinct(new MongoStatementTransactionEqualityComparer()));

            // The JSON list keeps all four transactions, duplicates included.
            var json = transactions.ToTokenInputJson();
            Assert.Equal(4, json.Count);
            // The id is the ObjectId's string, while Amount and MnemonicCode keep their property
            // names' casing.
            var first = JObject.FromObject(json[0]);
            Assert.Equal(transactions[0].Id.ToString(), (string)first["id"]);
            Assert.Equal(100m, (decimal)first["Amount"]);
            Assert.Equal("TR", (string)first["MnemonicCode"]);
        }
    }
}
