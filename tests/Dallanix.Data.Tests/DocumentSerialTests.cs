/*
 * Exercises document numbering against a real database context and Redis. Ticket calls reserve the
 * next serial, while holder and Init calls only show or propose one. Set calls move a counter, and
 * the reverse and recent calls serve deletions. NewCompany creates a fresh company for each
 * scenario, so its counters start empty. Within a fact every assert depends on the counters left
 * by the calls before it, so reordering them changes the expected serials.
 */
using System;
using System.Linq;
using Core.Enum;
using Dallanix.Data.Extensions;
using StackExchange.Redis;
using Xunit;

namespace Dallanix.Data.Tests
{
    /// <summary>
    /// Document numbering: dbo.GenerateDocumentSerial(4) on the SQL stand-in and the Redis cache.
    /// Each company gets a random Id, so its Redis keys are its own.
    /// </summary>
    public class DocumentSerialTests
    {
        /// <summary>
        /// A mid-month day keeps year and month stable for every period-based counter, including
        /// one month later.
        /// </summary>
        private static readonly DateTime March = new DateTime(2024, 3, 15);

        /// <summary>
        /// Inserts a bare Company row with raw SQL, then adds its preferences through the context
        /// with IV, QT and WT prefixes. The set callback runs before SaveChanges, so its changes
        /// are stored. The company is reloaded with CompanyPreferences included, and the serial
        /// methods read the running-number type and prefixes from it.
        /// </summary>
        private static Company NewCompany(InvoicingEntities db, RunningNumberType type, Action<CompanyPreferences> set = null)
        {
            // Ids drawn from 1000000 to int.MaxValue make a clash with an earlier run unlikely; a
            // clash would fail the insert.
            long id = new Random().Next(1000000, int.MaxValue);
            db.Database.ExecuteSqlCommand("INSERT INTO Company (Id, CompanyType, VATRate, CreatedOn) VALUES (@p0, 0, 7, '2020-01-01 00:00:00')", id);
            var preferences = new CompanyPreferences { CompanyId = id, RunningNumberType = type, InvoicePrefix = "IV", QuotationPrefix = "QT", WithHoldingTaxPrefix = "WT" };
            set?.Invoke(preferences);
            db.CompanyPreferences.Add(preferences);
            db.SaveChanges();
            return db.Company.Include("CompanyPreferences").Single(c => c.Id == id);
        }

        [Fact]
        public void SerialsRunPerDocumentTypeAndPeriod()
        {
            using (var db = TestServices.NewDatabase())
            {
                int number;
                var plain = NewCompany(db, RunningNumberType.Default);
                // The Default type gives the prefix plus a six-digit counter with no date part, so
                // the next month continues at 2 instead of restarting.
                Assert.Equal("IV000001", plain.GetDocumentSerialTicket(db, DocumentTypes.INVOICE, March, out number));
                Assert.Equal("IV000002", plain.GetDocumentSerialTicket(db, DocumentTypes.INVOICE, March.AddMonths(1), out number));
                Assert.Equal(2, number);
                // Counters are kept per document type: the first quotation is 1 while invoices
                // already stand at 2.
                Assert.Equal("QT000001", plain.GetDocumentSerialTicket(db, DocumentTypes.QUOTATION, March, out number));
                // The holder returns a zero-number serial in the same layout, not the next number,
                // and reserves nothing.
                Assert.Equal("QT000000", plain.GetDocumentSerialHolder(db, DocumentTypes.QUOTATION, March));
                // Withholding tax always takes the year-month layout.
                Assert.Equal("WT2024030001", plain.GetDocumentSerialTicket(db, DocumentTypes.WITHHOLDING_TAX, March, out number));
                var date = March;
                // Init proposes the next number without taking it: after two invoice tickets it
                // offers 3.
                Assert.Equal("IV000003", plain.InitDocumentSerialTicket(db, DocumentTypes.INVOICE, ref date, "Invoice"));

                var monthly = NewCompany(db, RunningNumberType.ByMonth);
                // ByMonth puts year and month before a four-digit counter and restarts the counter
                // each month, so April starts again at 0001.
                Assert.Equal("IV2024030001", monthly.GetDocumentSerialTicket(db, DocumentTypes.INVOICE, March, out number));
                Assert.Equal("IV2024030002", monthly.GetDocumentSerialTicket(db, DocumentTypes.INVOICE, March, out number));
                Assert.Equal("IV2024040001", monthly.GetDocumentSerialTicket(db, DocumentTypes.INVOICE, March.AddMonths(1), out number));
                Assert.Equal("QT2024030001", monthly.GetDocumentSerialTicket(db, DocumentTypes.QUOTATION, March, out number));
                Assert.Equal("IV2024030003", monthly.InitDocumentSerialTicket(db, DocumentTypes.INVOICE, ref date, "Invoice"));
                // GenerateDocumentSerial reads the counter the tickets advance and returns the
                // next value, 3 after two March tickets, without advancing it.
                Assert.Equal(3, db.GenerateDocumentSerial(monthly.Id, DocumentTypes.INVOICE, RunningNumberType.ByMonth, March));
            }
        }

        [Fact]
        public void ByYearMonthCountsPerYearAndWithholdingTaxPerMonth()
        {
            using (var db = TestServices.NewDatabase())
            {
                int number;
                // The two dates sit on both sides of a month boundary within one year.
                DateTime january = new DateTime(2025, 1, 31), february = new DateTime(2025, 2, 1), date;
                var company = NewCompany(db, RunningNumberType.ByYearMonth);
                // ByYearMonth prints only the month and a four-digit counter, and the counter runs
                // on across months within the year: February continues at 0003.
                Assert.Equal("IV010001", company.GetDocumentSerialTicket(db, DocumentTypes.INVOICE, january, out number));
                Assert.Equal("IV010002", company.GetDocumentSerialTicket(db, DocumentTypes.INVOICE, january, out number));
                Assert.Equal("IV020003", company.GetDocumentSerialTicket(db, DocumentTypes.INVOICE, february, out number));
                date = january;
                // With the yearly counter at 3, Init proposes 0004; the month in the serial
                // follows the date passed in, 01 here and 02 below.
                Assert.Equal("IV010004", company.InitDocumentSerialTicket(db, DocumentTypes.INVOICE, ref date, "Invoice"));
                date = february;
                Assert.Equal("IV020004", company.InitDocumentSerialTicket(db, DocumentTypes.INVOICE, ref date, "Invoice"));
                // Get now returns the serial Init proposed, which shows Init did not reserve it.
                Assert.Equal("IV020004", company.GetDocumentSerialTicket(db, DocumentTypes.INVOICE, february, out number));
                company.SetDocumentSerialTicket(db, DocumentTypes.INVOICE, january, 30);
                // Setting 30 through a January date moved the shared yearly counter, so the
                // February proposal becomes 0031.
                Assert.Equal("IV020031", company.InitDocumentSerialTicket(db, DocumentTypes.INVOICE, ref date, "Invoice"));
                // The cache counts per year, as the procedure does: the next year starts again.
                var nextYear = new DateTime(2026, 1, 5);
                Assert.Equal("IV010001", company.InitDocumentSerialTicket(db, DocumentTypes.INVOICE, ref nextYear, "Invoice"));

                // Withholding tax runs per year and month, whatever the company's type.
                foreach (var type in new[] { RunningNumberType.Default, RunningNumberType.ByMonth })
                {
                    // A Default company and a ByMonth company both get WT plus year, month and a
                    // four-digit counter that restarts each month.
                    var other = NewCompany(db, type);
                    Assert.Equal("WT2025010001", other.GetDocumentSerialTicket(db, DocumentTypes.WITHHOLDING_TAX, january, out number));
                    Assert.Equal("WT2025020001", other.GetDocumentSerialTicket(db, DocumentTypes.WITHHOLDING_TAX, february, out number));
                    // date still holds February from above, so Init proposes that month's next
                    // number, and the following Get takes the same one.
                    Assert.Equal("WT2025020002", other.InitDocumentSerialTicket(db, DocumentTypes.WITHHOLDING_TAX, ref date, "WithholdingTax"));
                    Assert.Equal("WT2025020002", other.GetDocumentSerialTicket(db, DocumentTypes.WITHHOLDING_TAX, february, out number));
                }
            }
        }

        [Fact]
        public void SetNumberMovesTheCounterAndRedisHoldsTheLastNumber()
        {
            using (var db = TestServices.NewDatabase())
            using (var redis = ConnectionMultiplexer.Connect(Core.Util.ConfigurationManager.GetAppSetting("Redis") + ":6379"))
            {
                int number;
                var company = NewCompany(db, RunningNumberType.ByYear);
                company.SetDocumentSerialTicket(db, DocumentTypes.INVOICE, March, 15);
                // For ByYear the key is DocumentSerial, company id, document type as int and year,
                // joined by colons; it holds the last used number, 15, so Init proposes 16.
                Assert.Equal("15", (string)redis.GetDatabase().StringGet("DocumentSerial:" + company.Id + ":" + (int)DocumentTypes.INVOICE + ":2024"));
                var date = March;
                Assert.Equal("IV2024000016", company.InitDocumentSerialTicket(db, DocumentTypes.INVOICE, ref date, "Invoice"));
                Assert.Equal("IV2024000016", company.GetDocumentSerialTicket(db, DocumentTypes.INVOICE, March, out number));

                company.SetDocumentSerialTicketV2(db, DocumentTypes.INVOICE, March, 40);
                // After the V2 setter stores 40, the Redis reader and the database procedure agree
                // on 41.
                Assert.Equal(41, DocumentSerialExtensions.GetDocumentSerialFromRedis(company, DocumentTypes.INVOICE, March, RunningNumberType.ByYear));
                Assert.Equal(41, db.GenerateDocumentSerial(company.Id, DocumentTypes.INVOICE, RunningNumberType.ByYear, March));
                // Without a date the set number still reaches its own parameter.
                Assert.Equal(71, db.GenerateDocumentSerial(company.Id, DocumentTypes.QUOTATION, RunningNumberType.Default, runningNumber: 70));
                // The earlier call with runningNumber 70 stored it as the last used number; this
                // call without it still gives 71, because reading does not advance the counter.
                Assert.Equal(71, db.GenerateDocumentSerial(company.Id, DocumentTypes.QUOTATION, RunningNumberType.Default));
            }
        }

        [Fact]
        public void DeleteReadsBackTheRecentNumber()
        {
            using (var db = TestServices.NewDatabase())
            {
                int number;
                var company = NewCompany(db, RunningNumberType.ByMonth);
                company.GetDocumentSerialTicket(db, DocumentTypes.INVOICE, March, out number);
                company.GetDocumentSerialTicket(db, DocumentTypes.INVOICE, March, out number);
                // Without a number the current count comes back, 2 after two tickets. With a full
                // number the count comes back only when that number is the latest, so 2024030002
                // gives 2 and 2024030001 gives 0. A month with no tickets gives 0.
                Assert.Equal(2, company.ReverseDocumentSerialTicket(db, DocumentTypes.INVOICE, RunningNumberType.ByMonth, March));
                Assert.Equal(2, company.ReverseDocumentSerialTicket(db, DocumentTypes.INVOICE, RunningNumberType.ByMonth, March, 2024030002));
                Assert.Equal(0, company.ReverseDocumentSerialTicket(db, DocumentTypes.INVOICE, RunningNumberType.ByMonth, March, 2024030001));
                Assert.Equal(0, company.ReverseDocumentSerialTicket(db, DocumentTypes.INVOICE, RunningNumberType.ByMonth, March.AddMonths(1)));

                // The latest document deleted: its number is proposed again.
                company.GetRecentDocumentSerialTicket(db, DocumentTypes.INVOICE, RunningNumberType.ByMonth, March, 2024030002);
                var date = March;
                // After the recent call for 2024030002, Init proposes that same number again, so
                // the counter stepped back by one.
                Assert.Equal("IV2024030002", company.InitDocumentSerialTicket(db, DocumentTypes.INVOICE, ref date, "Invoice"));
            }
        }

        [Fact]
        public void WithholdingTaxProposalFallsBackToDocumentsAndStartingNumber()
        {
            using (var db = TestServices.NewDatabase())
            {
                // The starting number, year and month are set before the preferences are saved, so
                // the withholding tax proposal can read them.
                var company = NewCompany(db, RunningNumberType.Default, p =>
                {
                    p.WithHoldingTaxStartingNumber = 5;
                    p.WithHoldingTaxStartingYear = 2024;
                    p.WithHoldingTaxStartingMonth = 1;
                });
                // Auto mode before the settings are initiated moves the date to the starting month.
                var date = March;
                // In auto mode, before any counter exists, the proposal uses starting number 5 and
                // rewrites the ref date to the first day of the starting month.
                Assert.Equal("WT2024010005", company.InitDocumentSerialTicket(db, DocumentTypes.WITHHOLDING_TAX, ref date, "WithholdingTax"));
                Assert.Equal(new DateTime(2024, 1, 1), date);
                date = March;
                // Manual mode keeps the caller's date and starts at 0001, since no counter or
                // document exists for March.
                Assert.Equal("WT2024030001", company.InitDocumentSerialTicket(db, DocumentTypes.WITHHOLDING_TAX, ref date, "WithholdingTax", DocumentSerialMode.Manual));
                Assert.Equal(March, date);

                // The newest live document of the month.
                db.Database.ExecuteSqlCommand("INSERT INTO Contact (Id, ContactGroup, ContactType, VATRate, IsActive, IsDefault, IsDelete, CreatedOn, ModifiedOn, ModifiedBy) VALUES (1, 0, 0, 7, 1, 0, 0, '2020-01-01 00:00:00', '2020-01-01 00:00:00', 0)");
                // The contact row with Id 1 only satisfies ContactId; the stored serial ending
                // 0007 in March sets the base for the next proposal.
                db.WithholdingTax.Add(new WithholdingTax { CompanyId = company.Id, ContactId = 1, DocumentSerial = "WT2024030007", DocumentDate = March, CreatedOn = March, ModifiedOn = March, PublishedOn = March });
                db.SaveChanges();
                // With no counter, Manual mode takes the highest serial among the month's
                // documents and adds one: 0007 becomes 0008.
                Assert.Equal("WT2024030008", company.InitDocumentSerialTicket(db, DocumentTypes.WITHHOLDING_TAX, ref date, "WithholdingTax", DocumentSerialMode.Manual));

                // A ByMonth ticket comes before the documents, the cache before both.
                var monthly = NewCompany(db, RunningNumberType.ByMonth);
                int number;
                // One ByMonth ticket leaves the counter at 1, so Init proposes 0002 without
                // reading documents.
                monthly.GetDocumentSerialTicket(db, DocumentTypes.WITHHOLDING_TAX, March, out number);
                Assert.Equal("WT2024030002", monthly.InitDocumentSerialTicket(db, DocumentTypes.WITHHOLDING_TAX, ref date, "WithholdingTax"));
                // A cached value of 20 for that month takes precedence over the ticket counter,
                // giving 0021.
                DocumentSerialExtensions.SetDocumentSerialToRedis(monthly, DocumentTypes.WITHHOLDING_TAX, March, RunningNumberType.ByMonth, 20);
                Assert.Equal("WT2024030021", monthly.InitDocumentSerialTicket(db, DocumentTypes.WITHHOLDING_TAX, ref date, "WithholdingTax"));

                // A number set for a Default company's withholding tax replaces the cached one the proposal reads.
                DocumentSerialExtensions.SetDocumentSerialToRedis(company, DocumentTypes.WITHHOLDING_TAX, March, RunningNumberType.ByMonth, 20);
                // Setting 30 on the Default company overwrites the 20 cached just before, so Init
                // proposes 0031.
                company.SetDocumentSerialTicket(db, DocumentTypes.WITHHOLDING_TAX, March, 30);
                date = March;
                Assert.Equal("WT2024030031", company.InitDocumentSerialTicket(db, DocumentTypes.WITHHOLDING_TAX, ref date, "WithholdingTax"));
                // The V2 setter moves the same value, so 40 leads to a proposal of 0041.
                company.SetDocumentSerialTicketV2(db, DocumentTypes.WITHHOLDING_TAX, March, 40);
                Assert.Equal("WT2024030041", company.InitDocumentSerialTicket(db, DocumentTypes.WITHHOLDING_TAX, ref date, "WithholdingTax"));
            }
        }
    }
}
