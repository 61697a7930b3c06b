/*
 * Runs the library end to end against the stores named in appSettings. It first builds the SQL
 * database from the "DBConnection" string. Inside one InvoicingEntities context it adds a company
 * with preferences and a contact, asks for the next invoice serial, adds a bank and an account,
 * and adds a product with its unit. It then writes two ledger postings, reads balances, and stores
 * and reads company settings in Mongo. The order matters: later steps read the company's Id and
 * the bank found by its code, so those rows must be saved first.
 */
using System;
using System.Configuration;
using System.Data.Entity;
using System.Linq;
using Core.Interface;
using Dallanix.Data;
using Dallanix.Data.Extensions;
using Dallanix.Data.Handlers;
using Dallanix.Data.MongoDocumentModels;

namespace Dallanix.Data.Example
{
    /// <summary>
    /// The library as its callers use it: the settings come from App.config, the contexts and
    /// handlers are the library's own, and each job's result is printed.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Needs the appSettings "DBConnection" and "MongoDB"; nothing is read from the command
        /// line.
        /// </summary>
        public static void Main()
        {
            // EF's SQLite provider can't create databases: the schema is applied to a new file first.
            SqlServerStandIn.CreateDatabase(ConfigurationManager.AppSettings["DBConnection"]);

            // Every SQL handler below wraps this one context, which is disposed when Main ends.
            using (var db = new InvoicingEntities())
            {
                // A company with its preferences, and a contact.
                var company = new Company
                {
                    NameLocal = "Example Trading Co., Ltd.", CompanyTaxId = "0105558000000", CreatedOn = DateTime.Now,
                    CompanyPreferences = new CompanyPreferences { InvoicePrefix = "INV", InvoiceStartingNumber = 1, RunningNumberType = RunningNumberType.ByYearMonth }
                };
                // The lines below read company.Id, so they rely on this Save having stored the
                // row.
                new DataHandler<Company>(db).Save(CreateUpdateMode.Add, company);
                var contact = new Contact { NameLocal = "First Customer", Email = "buyer@example.com", CreatedOn = DateTime.Now, ModifiedOn = DateTime.Now, IsActive = true };
                new DataHandler<Contact>(db).Save(CreateUpdateMode.Add, contact);
                // The company variable is replaced by a reload that includes CompanyPreferences,
                // so the next lines can read InvoicePrefix and RunningNumberType from it.
                company = new DataHandler<Company>(db).Find(c => c.Id == company.Id, c => c.CompanyPreferences);
                Console.WriteLine("Company {0}: {1}, invoice prefix {2}, numbering {3}", company.Id, company.NameLocal,
                    company.CompanyPreferences.InvoicePrefix, company.CompanyPreferences.RunningNumberType);
                Console.WriteLine("Contact {0}: {1} <{2}>", contact.Id, contact.NameLocal, contact.Email);

                // The serial of a new invoice (SQL procedure + Redis cache).
                int running;
                // The running number comes back through the out parameter beside the serial text,
                // for today's date and the invoice document type.
                string serial = company.GetDocumentSerialTicket(db, DocumentTypes.Invoice, DateTime.Today, out running);
                Console.WriteLine("Next invoice serial: {0} (running number {1})", serial, running);

                // A bank account of the company.
                db.Bank.Add(new Bank { Name = "Siam Commercial Bank", BankCode = "SCB", CountryCode = "TH" });
                // The bank must be committed here, because FindBankByCode("SCB") below looks it up
                // by the same code.
                db.SaveChanges();
                var bankHandler = new BankDataHandler(db);
                // The company is reloaded with its BankAccount collection included before it is
                // handed to SaveUpdateBankAccount.
                company = db.Company.Include(c => c.BankAccount).Single(c => c.Id == company.Id);
                bankHandler.SaveUpdateBankAccount(new BankAccount { BankId = bankHandler.FindBankByCode("SCB").Id, AccountNumber = "1234567890", AccountName = "Example Trading" }, CreateUpdateMode.Add, company);
                // Lists the accounts of this company, including the one just added.
                foreach (BankAccount account in bankHandler.FindBankAccount(company))
                {
                    Console.WriteLine("Bank account: {0} {1}", account.Bank.Name, BankExtensions.FormatBankAccount(account.AccountNumber, account.BankId));
                }

                // A product and its unit.
                var productHandler = new ProductDataHandler(db);
                // The new unit's Id becomes the product's SubUnitId on the next line, so the unit
                // must exist first.
                ProductUnit unit = productHandler.CreateNewProductUnit("Box", company);
                var product = new ProductList { Name = "Green tea", UnitPrice = 45.50m, SubUnitId = unit.Id, SubUnitAmount = 1, Type = ProductTypes.Product };
                productHandler.CreateNewProduct(product, company);
                // Reloaded with ProductSubUnit included so the unit's Name can be printed.
                product = productHandler.Find(p => p.Id == product.Id, p => p.ProductSubUnit);
                Console.WriteLine("Product {0}: {1} at {2} per {3}", product.Id, product.Name, product.UnitPrice, product.ProductSubUnit.Name);

                string mongo = ConfigurationManager.AppSettings["MongoDB"];
                // A new database name each run: "example" followed by the current tick count.
                string database = "example" + DateTime.Now.Ticks;

                // A posting in the book of accounts and the account's balance.
                var cash = new ChartOfAccount { Id = 1, Category = ChartOfAccountCategory.Assets, NameLocal = "Cash" };
                // One timestamp shared by both postings; the second is posted a second later.
                var now = DateTime.Now;
                // Two approved postings to the same cash account (Id 1), a debit of 1070.005 and a
                // credit of 70, each through its own new context.
                new BookOfAccountMongoHandler(new MongoDBContext(mongo, database)).SaveBookOfAccount(
                    new BookOfAccount { CompanyId = company.Id, JournalEntryId = 1, ChartOfAccountId = cash.Id, ChartOfAccount = cash, DebitCredit = FinancialTransactionType.Debit, Value = 1070.005m, BookOfAccountStatus = BookOfAccountStatus.Approved, PostedDate = now, ApprovedOn = now, CreatedOn = now, ModifiedOn = now },
                    new BookOfAccount { CompanyId = company.Id, JournalEntryId = 2, ChartOfAccountId = cash.Id, ChartOfAccount = cash, DebitCredit = FinancialTransactionType.Credit, Value = 70m, BookOfAccountStatus = BookOfAccountStatus.Approved, PostedDate = now.AddSeconds(1), ApprovedOn = now, CreatedOn = now, ModifiedOn = now, RowNumber = 1 });
                // The cutoff is a day after now, so both postings (now and now plus one second)
                // fall before it.
                foreach (BookOfAccount balance in new BookOfAccountMongoHandler(new MongoDBContext(mongo, database)).FindBalance(company.Id, now.AddDays(1)))
                {
                    Console.WriteLine("Balance of account {0} ({1}): {2}", balance.ChartOfAccountId, cash.NameLocal, balance.Balance);
                }

                // The company's settings in Mongo.
                CompanyGlobalSetting setting = new SettingMongoDataHandler(new MongoDBContext(mongo, database)).SetDefaultSettings(company.Id, "Thank you for your business");
                // Reads the settings back through a new context, replacing the object
                // SetDefaultSettings returned.
                setting = new SettingMongoDataHandler(new MongoDBContext(mongo, database)).FindSettings(company.Id);
                Console.WriteLine("Company setting: remark on invoices \"{0}\"", setting.DocumentsRemark.Invoice);
            }
        }
    }
}
