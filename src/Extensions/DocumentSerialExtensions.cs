/*
 * Builds the serial text for business documents from a per-type prefix in the company's
 * preferences, optional year and month digits, and a zero-padded running number. The running
 * number comes from a lookup chain: a Redis value keyed by company, document type and period, then
 * DocumentSerialTicket rows, then the newest saved document of that type or the configured
 * starting number. Other paths call the GenerateDocumentSerial stored procedures and, in the
 * setter paths, cache the integer result minus one, because the cache read adds one back.
 * InitDocumentSerialTicket only reads; a writer and that reader share a Redis entry only when they
 * build the key from the same running type and date parts.
 */
using Core.Enum;
using Core.Util;
using Dallanix.Data.Models;
using StackExchange.Redis;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using Dallanix.Data.Extensions;
using MongoDB.Driver;
using Core.Extensions;

namespace Dallanix.Data.Extensions
{
    /// <summary>
    /// Static extension methods on Company with no fields of their own. The only state shared
    /// between calls is the Redis entries and the database rows the methods read and write.
    /// </summary>
    public static class DocumentSerialExtensions
    {

        /// <summary>
        /// Formats a running number that is fixed at 0, so the result is the prefix followed by
        /// zeros: six for Default and ByYearMonth, ten for ByYear and ByMonth. A Default company
        /// with prefix "QT" gets "QT000000". No date digits are added, and any other running type
        /// returns "". The db and DocumentDate arguments are not read.
        /// </summary>
        public static string GetDocumentSerialHolder(this Company CurrentCompany, InvoicingEntities db, DocumentTypes DocType, DateTime DocumentDate)
        {
            string RunningPrefix = CurrentCompany.GetDocumentPrefix(DocType);
            int RunningNumber = 0;
            string RunningPrefixString = "";
            switch (CurrentCompany.CompanyPreferences.RunningNumberType)
            {
                case RunningNumberType.Default:
                    RunningPrefixString = RunningPrefix + RunningNumber.ToString("000000"); break;
                case RunningNumberType.ByYearMonth:
                    RunningPrefixString = RunningPrefix + RunningNumber.ToString("000000"); break;
                case RunningNumberType.ByYear:
                    RunningPrefixString = RunningPrefix + RunningNumber.ToString("0000000000"); break;
                case RunningNumberType.ByMonth:
                    RunningPrefixString = RunningPrefix + RunningNumber.ToString("0000000000"); break;
            }
            return RunningPrefixString;
        }
        /// <summary>
        /// Calls the procedure with isDelete false and no explicit running number, then formats
        /// whatever integer it returns. The bare number is handed back through documentSerial.
        /// Nothing is written to Redis here, so a later cache read does not see this value.
        /// </summary>
        public static string GetDocumentSerialTicket(this Company CurrentCompany, InvoicingEntities db, DocumentTypes DocType, DateTime DocumentDate, out int documentSerial)
        {
            string RunningPrefix = CurrentCompany.GetDocumentPrefix(DocType);
            string RunningPrefixString = "";

            // SqlQuery is deferred: the procedure does not run until FirstOrDefault enumerates the
            // result below, and because the result is enumerated only once, it runs only once. The
            // enum arguments go in as SqlParameter values.
            var generatedId = db.Database.SqlQuery<int>("dbo.GenerateDocumentSerial @companyId,@documentType, @runningNumberType, @isDelete, @documentDate",
                new SqlParameter("@companyId", CurrentCompany.Id),
                new SqlParameter("@documentType", DocType),
                new SqlParameter("@runningNumberType", CurrentCompany.CompanyPreferences.RunningNumberType),
                new SqlParameter("@isDelete", false),
                new SqlParameter("@documentDate", DocumentDate));

            // When the procedure returns no row, FirstOrDefault yields 0, and the serial is built
            // with an all-zero number.
            documentSerial = generatedId.FirstOrDefault();
            switch (DocType)
            {
                // Withholding tax ignores the company's running type and always uses year,
                // two-digit month and a four-digit number. With prefix "WT", month 3 and serial 7,
                // the result is "WT" + year + "03" + "0007".
                case DocumentTypes.WITHHOLDING_TAX:
                    {
                        RunningPrefixString = RunningPrefix + DocumentDate.Year.ToString() + DocumentDate.Month.ToString("00") + documentSerial.ToString("0000");
                        break;

                    }
                default:
                    // Every other document type follows the company's running type. A type without
                    // a case here, such as ByDay, leaves the result as "".
                    switch (CurrentCompany.CompanyPreferences.RunningNumberType)
                    {
                        case RunningNumberType.Default:
                            {
                                RunningPrefixString = RunningPrefix + documentSerial.ToString("000000");
                                break;

                            }
                        case RunningNumberType.ByYearMonth:
                            {
                                // ByYearMonth adds only the two-digit month, not the year. With
                                // prefix "IV", month 11 and serial 25, the result is "IV110025".
                                RunningPrefixString = RunningPrefix + DocumentDate.Month.ToString("00") + documentSerial.ToString("0000");
                                break;
                            }
                        case RunningNumberType.ByYear:
                            {
                                // ByYear adds the year and pads the number to six digits. A serial
                                // of 42 under prefix "PO" gives "PO" + year + "000042".
                                RunningPrefixString = RunningPrefix + DocumentDate.Year.ToString() + documentSerial.ToString("000000");
                                break;
                            }
                        case RunningNumberType.ByMonth:
                            {
                                // ByMonth builds the same shape as withholding tax: year,
                                // two-digit month, then a four-digit number. A serial above 9999
                                // prints all its digits, which makes the text longer.
                                RunningPrefixString = RunningPrefix + DocumentDate.Year.ToString() + DocumentDate.Month.ToString("00") + documentSerial.ToString("0000");
                                break;
                            }
                    }
                    break;
            }
            return RunningPrefixString;
        }
        /// <summary>
        /// Sends an explicit running number to the procedure, then primes the cache from the
        /// integer the procedure returns. The cache key comes from _cachedRunningNumberType, so for
        /// withholding tax and inventory adjustments it matches the key InitDocumentSerialTicket
        /// reads.
        /// </summary>
        public static void SetDocumentSerialTicket(this Company CurrentCompany, InvoicingEntities db, DocumentTypes DocType, DateTime DocumentDate, long RunningNumber)
        {
            long lastRunningNumber = db.Database.SqlQuery<int>("dbo.GenerateDocumentSerial @companyId, @documentType, @runningNumberType, @isDelete, @documentDate , @runningNumber",
                new SqlParameter("@companyId", CurrentCompany.Id),
                new SqlParameter("@documentType", DocType),
                new SqlParameter("@runningNumberType", CurrentCompany.CompanyPreferences.RunningNumberType),
                new SqlParameter("@isDelete", false),
                new SqlParameter("@documentDate", DocumentDate),
                new SqlParameter("@runningNumber", RunningNumber))
                .FirstOrDefault();

            // The cache stores the returned value minus one. If the procedure returns 15, the key
            // holds 14, and the next GetDocumentSerialFromRedis call returns 15. A return of 1
            // stores 0, which the read reports as a miss, so InitDocumentSerialTicket falls back
            // to the database.
            SetDocumentSerialToRedis(CurrentCompany, DocType, DocumentDate, _cachedRunningNumberType(CurrentCompany, DocType), lastRunningNumber - 1);
        }
        /// <summary>
        /// Does the same work as SetDocumentSerialTicket, but through GenerateDocumentSerial4. It
        /// passes an explicit null prefix and receives the number through an output parameter
        /// rather than a result row.
        /// </summary>
        public static void SetDocumentSerialTicketV2(this Company currentCompany, InvoicingEntities db, DocumentTypes documentType, DateTime documentDate, long RunningNumber)
        {
            var objectParameter = new List<SqlParameter>(6);
            objectParameter.Add(new SqlParameter("@companyId", currentCompany.Id));
            objectParameter.Add(new SqlParameter("@documentType", documentType));
            objectParameter.Add(new SqlParameter("@runningNumberType", currentCompany.CompanyPreferences.RunningNumberType));
            objectParameter.Add(new SqlParameter("@isDelete", false));
            objectParameter.Add(new SqlParameter("@documentDate", documentDate));
            objectParameter.Add(new SqlParameter("@runningNumber", RunningNumber));
            // DBNull.Value sends SQL NULL. A SqlParameter whose Value is a C# null is treated as
            // not supplied, which is a different thing.
            objectParameter.Add(new SqlParameter("@documentSerialNoPrefix", DBNull.Value));

            // The initial Value of 1 is replaced by whatever the procedure writes to the output
            // parameter, and that value can only be read after the command has run.
            var nextRunningNumber = new SqlParameter("@nextRunningNumber", System.Data.SqlDbType.Int)
            {
                Value = 1,
                Direction = System.Data.ParameterDirection.Output
            };

            objectParameter.Add(nextRunningNumber);

            long lastRunningNumber;
            // ExecuteSqlCommand returns an affected-row count, not the serial, so res is not the
            // number. The OUT keyword in the command text is what binds @nextRunningNumber for
            // reading back.
            var res = db.Database.ExecuteSqlCommand("EXECUTE dbo.GenerateDocumentSerial4  @companyId, @documentType, @runningNumberType, @isDelete, @documentDate, @runningNumber, @documentSerialNoPrefix, @nextRunningNumber OUT",
                objectParameter.ToArray());

            // Convert.ToInt32 turns the boxed output value into an int before it widens to long.
            lastRunningNumber = Convert.ToInt32(nextRunningNumber.Value);

            // The minus one keeps the same convention as SetDocumentSerialTicket, so the next
            // cache read yields the procedure's value, under the same key as SetDocumentSerialTicket.
            SetDocumentSerialToRedis(currentCompany, documentType, documentDate, _cachedRunningNumberType(currentCompany, documentType), lastRunningNumber - 1);
        }
        /// <summary>
        /// The running type whose Redis key a set serial is cached under: withholding tax and
        /// inventory adjustments under the ByMonth key that InitDocumentSerialTicket reads for them,
        /// other documents under the company's own.
        /// </summary>
        private static RunningNumberType _cachedRunningNumberType(Company CurrentCompany, DocumentTypes DocType)
        {
            return DocType == DocumentTypes.WITHHOLDING_TAX || DocType == DocumentTypes.ADJUST_INVENTORY ? RunningNumberType.ByMonth : CurrentCompany.CompanyPreferences.RunningNumberType;
        }
        /// <summary>
        /// Despite its name, this method returns nothing. It calls the procedure with isDelete
        /// true, a null running number and an optional prefix, then caches the result under the
        /// running type the caller passes in. The caller therefore decides which Redis key gets
        /// updated, and it may differ from the company's own type.
        /// </summary>
        public static void GetRecentDocumentSerialTicket(this Company CurrentCompany, InvoicingEntities db, DocumentTypes DocType, RunningNumberType DocumentRunningType, DateTime DocumentDate, long? DocumentSerialNoPrefix = null)
        {
            // The prefix branch casts to object because both sides of the conditional operator
            // need a common type, and long and DBNull have none.
            var lastRunningNumber = db.Database.SqlQuery<int>("dbo.GenerateDocumentSerial @companyId, @documentType, @runningNumberType, @isDelete, @documentDate, @runningNumber ,@documentSerialNoPrefix",
                new SqlParameter("@companyId", CurrentCompany.Id),
                new SqlParameter("@documentType", DocType),
                new SqlParameter("@runningNumberType", DocumentRunningType),
                new SqlParameter("@isDelete", true),
                new SqlParameter("@documentDate", DocumentDate),
                new SqlParameter("@runningNumber", DBNull.Value),
                new SqlParameter("@documentSerialNoPrefix", DocumentSerialNoPrefix.HasValue ? (object)DocumentSerialNoPrefix.Value : DBNull.Value))
                .FirstOrDefault();

            // The returned value is an int, and 0 when no row comes back. With 0 the cache stores
            // -1; the next read computes -1 + 1 = 0 and treats it as a miss. With 8 it stores 7,
            // and the next read returns 8.
            SetDocumentSerialToRedis(CurrentCompany, DocType, DocumentDate, DocumentRunningType, lastRunningNumber - 1);
        }
        /// <summary>
        /// Runs the same procedure call as GetRecentDocumentSerialTicket but returns the raw
        /// integer and leaves Redis untouched. It returns 0 when the procedure yields no row.
        /// </summary>
        public static int ReverseDocumentSerialTicket(this Company CurrentCompany, InvoicingEntities db, DocumentTypes DocType, RunningNumberType DocumentRunningType, DateTime DocumentDate, long? DocumentSerialNoPrefix = null)
        {
            var recentRunningNumber = db.Database.SqlQuery<int>("dbo.GenerateDocumentSerial @companyId, @documentType, @runningNumberType, @isDelete, @documentDate, @runningNumber ,@documentSerialNoPrefix",
                new SqlParameter("@companyId", CurrentCompany.Id),
                new SqlParameter("@documentType", DocType),
                new SqlParameter("@runningNumberType", DocumentRunningType), new SqlParameter("@isDelete", true),
                new SqlParameter("@documentDate", DocumentDate),
                new SqlParameter("@runningNumber", DBNull.Value),
                new SqlParameter("@documentSerialNoPrefix", DocumentSerialNoPrefix.HasValue ? (object)DocumentSerialNoPrefix.Value : DBNull.Value))
                .FirstOrDefault();

            return recentRunningNumber;
        }
        /// <summary>
        /// Maps each of the thirteen handled document types to its prefix property in
        /// CompanyPreferences. Any other type gets string.Empty. A null preference value adds
        /// nothing when callers concatenate it, so the serial then starts with digits.
        /// </summary>
        public static string GetDocumentPrefix(this Company CurrentCompany, DocumentTypes DocType)
        {
            string RunningPrefix = string.Empty;
            switch (DocType)
            {
                case DocumentTypes.PURCHASE_ORDER:
                    RunningPrefix = CurrentCompany.CompanyPreferences.PurchaseOrderPrefix; break;
                case DocumentTypes.PURCHASE:
                    RunningPrefix = CurrentCompany.CompanyPreferences.PurchasePrefix; break;
                case DocumentTypes.QUOTATION:
                    RunningPrefix = CurrentCompany.CompanyPreferences.QuotationPrefix; break;
                case DocumentTypes.BILLING_NOTE:
                    RunningPrefix = CurrentCompany.CompanyPreferences.BillingNotePrefix; break;
                case DocumentTypes.RECEIVABLE_INVOICE:
                    RunningPrefix = CurrentCompany.CompanyPreferences.ReceivableInvoicePrefix; break;
                case DocumentTypes.RECEIPT:
                    RunningPrefix = CurrentCompany.CompanyPreferences.ReceiptPrefix; break;
                case DocumentTypes.INVOICE:
                    RunningPrefix = CurrentCompany.CompanyPreferences.InvoicePrefix; break;
                case DocumentTypes.WITHHOLDING_TAX:
                    RunningPrefix = CurrentCompany.CompanyPreferences.WithHoldingTaxPrefix; break;
                case DocumentTypes.EXPENSE:
                    RunningPrefix = CurrentCompany.CompanyPreferences.ExpensePrefix; break;
                case DocumentTypes.ADJUST_INVENTORY:
                    RunningPrefix = CurrentCompany.CompanyPreferences.AdjustInventoryPrefix; break;
                case DocumentTypes.CREDIT_NOTE:
                    RunningPrefix = CurrentCompany.CompanyPreferences.CreditNotePrefix; break;
                case DocumentTypes.DEBIT_NOTE:
                    RunningPrefix = CurrentCompany.CompanyPreferences.DebitNotePrefix; break;
                case DocumentTypes.CASH_INVOICE:
                    RunningPrefix = CurrentCompany.CompanyPreferences.CashInvoicePrefix; break;
            }
            return RunningPrefix;
        }
        /// <summary>
        /// Produces a formatted serial by reading only: the Redis cache first, then tickets or
        /// saved documents. It writes nothing. DocumentDate is passed by ref because the
        /// withholding-tax path can move it to the configured starting month, and the returned text
        /// is then built from the moved date. entity is an Include path used only on that path.
        /// _mode is passed down to the lookup helpers.
        /// </summary>
        public static string InitDocumentSerialTicket(this Company CurrentCompany, InvoicingEntities db, DocumentTypes DocType, ref DateTime DocumentDate, string entity, DocumentSerialMode _mode = DocumentSerialMode.Auto)
        {
            string RunningDocumentSerial = string.Empty;
            string RunningPrefix = CurrentCompany.GetDocumentPrefix(DocType);
            long RunningNumber = 0;

            // Ticket DocumentType
            switch (DocType)
            {
                case DocumentTypes.WITHHOLDING_TAX:
                    {
                        // Withholding tax reads the ByMonth key whatever the company's running
                        // type, matching the key _cachedRunningNumberType gives the setters.
                        RunningNumber = GetDocumentSerialFromRedis(CurrentCompany, DocType, DocumentDate, RunningNumberType.ByMonth);
                        // Because && short-circuits, the ticket lookup runs only on a cache miss.
                        // Its out argument then sets RunningNumber to the ticket's number plus
                        // one, or to 0 when no ticket exists.
                        if (RunningNumber == 0 && !_isDocumentSerialTicketExists(CurrentCompany, db, DocType, DocumentDate, RunningNumberType.ByMonth, out RunningNumber))
                        {
                            // Reloads the company with the caller's Include path and
                            // CompanyPreferences, because _findLatestNumberByMonthYear reads many
                            // preference fields from the instance it is given.
                            var company = db.Company
                                .Include(entity)
                                .Include("CompanyPreferences")
                                .Where(c => c.Id == CurrentCompany.Id)
                                .FirstOrDefault();
                            RunningNumber = _findLatestNumberByMonthYear(company, db, DocType, ref DocumentDate, _mode);
                        }
                        else if (RunningNumber == 0)
                        {
                            // Reached only when a ticket was found and its stored number plus one
                            // is 0. A found ticket otherwise leaves RunningNumber nonzero, and a
                            // cache hit skips both branches.
                            RunningNumber = _findLatestTicketNumberByMonthYear(CurrentCompany, db, DocType, ref DocumentDate, RunningNumberType.ByMonth, _mode);
                        }
                        // A number of 12 in month 7 gives prefix + year + "07" + "0012".
                        RunningDocumentSerial = RunningPrefix + DocumentDate.Year.ToString() + DocumentDate.Month.ToString("00") + RunningNumber.ToString("0000");

                        break;
                    }
                case DocumentTypes.ADJUST_INVENTORY:
                    {
                        // Inventory adjustments also read the ByMonth key. On a miss they consult
                        // tickets only, never saved documents.
                        RunningNumber = GetDocumentSerialFromRedis(CurrentCompany, DocType, DocumentDate, RunningNumberType.ByMonth);
                        if (RunningNumber == 0)
                        {
                            // The ticket query is given the company's running type, not ByMonth,
                            // so its month filter applies only when the company itself counts
                            // ByMonth. Otherwise any ticket from the year can match.
                            RunningNumber = _findLatestTicketNumberByMonthYear(CurrentCompany, db, DocType, ref DocumentDate, CurrentCompany.CompanyPreferences.RunningNumberType, _mode);
                        }
                        RunningDocumentSerial = RunningPrefix + DocumentDate.Year.ToString() + DocumentDate.Month.ToString("00") + RunningNumber.ToString("0000");

                        break;
                    }
                default:
                    {
                        // The cache key follows the company's RunningNumberType. The Default key
                        // carries no date part, the ByYearMonth key the year.
                        RunningNumber = GetDocumentSerialFromRedis(CurrentCompany, DocType, DocumentDate, CurrentCompany.CompanyPreferences.RunningNumberType);
                        switch (CurrentCompany.CompanyPreferences.RunningNumberType)
                        {
                            case RunningNumberType.Default:
                                {
                                    // A miss falls back to the ticket for this company and type
                                    // with no date condition, plus one, or 1 when there is none. A
                                    // number of 42 gives prefix + "000042".
                                    RunningNumber = RunningNumber == 0 ? _findLatestTicketNumberByDefault(CurrentCompany, db, DocType, CurrentCompany.CompanyPreferences.RunningNumberType) : RunningNumber;
                                    RunningDocumentSerial = RunningPrefix + RunningNumber.ToString("000000");

                                    break;
                                }
                            case RunningNumberType.ByYearMonth:
                                {
                                    // A miss reads the ticket matched by year only, since the
                                    // ticket query filters the month only for ByMonth.
                                    RunningNumber = RunningNumber == 0 ? _findLatestTicketNumberByMonthYear(CurrentCompany, db, DocType, ref DocumentDate, CurrentCompany.CompanyPreferences.RunningNumberType, _mode) : RunningNumber;
                                    // Only the month is printed, although both the cache key and
                                    // the ticket lookup depend on the year.
                                    RunningDocumentSerial = RunningPrefix + DocumentDate.Month.ToString("00") + RunningNumber.ToString("0000");

                                    break;
                                }
                            case RunningNumberType.ByYear:
                                {
                                    // ByYear also falls back to the year-only ticket query.
                                    RunningNumber = RunningNumber == 0 ? _findLatestTicketNumberByMonthYear(CurrentCompany, db, DocType, ref DocumentDate, CurrentCompany.CompanyPreferences.RunningNumberType, _mode) : RunningNumber;
                                    // A number of 130 gives prefix + year + "000130".
                                    RunningDocumentSerial = RunningPrefix + DocumentDate.Year.ToString() + RunningNumber.ToString("000000");

                                    break;
                                }
                            case RunningNumberType.ByMonth:
                                {
                                    // ByMonth is the only type where the ticket fallback also
                                    // matches the month.
                                    RunningNumber = RunningNumber == 0 ? _findLatestTicketNumberByMonthYear(CurrentCompany, db, DocType, ref DocumentDate, CurrentCompany.CompanyPreferences.RunningNumberType, _mode) : RunningNumber;
                                    RunningDocumentSerial = RunningPrefix + DocumentDate.Year.ToString() + DocumentDate.Month.ToString("00") + RunningNumber.ToString("0000");

                                    break;
                                }
                        }
                        break;
                    }
            }
            // A running type outside the four handled cases, such as ByDay, returns the empty
            // string.
            return RunningDocumentSerial;
        }

        #region private

        /// <summary>
        /// Finds the ticket for the company, document type and running type with no date condition,
        /// and returns its number plus one. With no ticket it returns 1, so counting starts at 1.
        /// </summary>
        internal static long _findLatestTicketNumberByDefault(Company CurrentCompany, InvoicingEntities db, DocumentTypes DocType, RunningNumberType RunningType)
        {
            long RunningNumber = 1;

            DocumentSerialTicket ticket = db.DocumentSerialTicket.Where(d => d.CompanyId == CurrentCompany.Id && d.DocumentType == DocType
                                                        && d.RunningNumberType == RunningType).FirstOrDefault();
            if (ticket != null)
            {
                RunningNumber = ticket.RunningNumber + 1;
            }

            return RunningNumber;
        }

        /// <summary>
        /// Returns the matching ticket's number plus one, or 1 when none matches. Year, company,
        /// type and running type always filter. The month filter is passed to WhereIf together with
        /// the condition RunningType == ByMonth. DocumentDate and _mode are not changed or read
        /// past the first lines, so the caller's date stays as it was.
        /// </summary>
        internal static long _findLatestTicketNumberByMonthYear(Company CurrentCompany, InvoicingEntities db, DocumentTypes DocType, ref DateTime DocumentDate, RunningNumberType RunningType, DocumentSerialMode _mode)
        {
            long RunningNumber = 1;

            int _month = DocumentDate.Month;
            int _year = DocumentDate.Year;

            DocumentSerialTicket ticket = db.DocumentSerialTicket
                .WhereIf(RunningType == RunningNumberType.ByMonth, d => d.RunningNumberMonth == _month)
                .Where(d => d.CompanyId == CurrentCompany.Id
                        && d.DocumentType == DocType
                        && d.RunningNumberYear == _year
                        && d.RunningNumberType == RunningType)
                .FirstOrDefault();
            if (ticket != null)
            {
                RunningNumber = ticket.RunningNumber + 1;
            }

            return RunningNumber;
        }

        /// <summary>
        /// Derives the next number from saved documents when there is no cache value or ticket. The
        /// newest matching document's serial supplies the number. Failing that, the type's
        /// configured starting number is used, and in one case the caller's date is moved to the
        /// starting month. Types without a case here, RECEIVABLE_INVOICE among them, return 1.
        /// </summary>
        internal static long _findLatestNumberByMonthYear(Company CurrentCompany, InvoicingEntities db, DocumentTypes DocType, ref DateTime DocumentDate, DocumentSerialMode _mode)
        {
            long RunningNumber = 1;

            CompanyPreferences _preference = CurrentCompany.CompanyPreferences;
            // True while the company's serial settings have not been marked as initiated; it is
            // only read together with Auto mode in the fallback branches.
            bool _init = !_preference.SettingsInitiated;
            int _month = DocumentDate.Month;
            int _year = DocumentDate.Year;
            switch (DocType)
            {
                case DocumentTypes.PURCHASE_ORDER:
                    {

                        // The Where keeps this company's undeleted orders from the document year
                        // that carry a serial prefix and the company's current running type. The
                        // second WhereIf pairs a month filter with "not ByYear". The first pairs a
                        // CreatedOn-after-last-change filter with "the running number was changed
                        // and the starting year, or starting month and year, is the one being
                        // numbered". The row with the largest Id counts as the newest, not the one
                        // with the largest serial.
                        PurchaseOrder doc = db.PurchaseOrder
                            .WhereIf(_preference.PurchaseOrderRunningNumberModifiedOn != null
                                                    && ((_preference.RunningNumberType == RunningNumberType.ByYear && _preference.PurchaseOrderStartingYear == _year)
                                                        || (_preference.PurchaseOrderStartingMonth == _month && _preference.PurchaseOrderStartingYear == _year)),
                                                    doc => doc.CreatedOn >= _preference.PurchaseOrderRunningNumberModifiedOn)
                            .WhereIf(_preference.RunningNumberType != RunningNumberType.ByYear, doc => doc.DocumentDate.Month == _month)
                            .Where(doc => doc.CompanyId == CurrentCompany.Id
                                    && !doc.IsDelete && doc.DocumentDate.Year == _year
                                    && doc.DocumentSerialNoPrefix != default(long?)
                                    && doc.RunningNumberType == (int)_preference.RunningNumberType)
                            .OrderByDescending(ob => ob.Id)
                            .FirstOrDefault();
                        if (doc != null)
                        {
                            // The digit count matches the padding used when serials are formatted:
                            // six for ByYear, four otherwise. A serial ending "0041" yields 42.
                            // long.Parse throws if the text taken is not a number.
                            RunningNumber = _preference.RunningNumberType == RunningNumberType.ByYear ? long.Parse(doc.DocumentSerial.GetLast(6)) + 1 : long.Parse(doc.DocumentSerial.GetLast(4)) + 1;
                        }
                        else
                        {
                            // With no matching document, ByYear always restarts at the starting
                            // number. Other types do so only in the configured starting month and
                            // year.
                            if (_preference.RunningNumberType == RunningNumberType.ByYear
                                || (_month == _preference.PurchaseOrderStartingMonth && _year == _preference.PurchaseOrderStartingYear))
                            {
                                RunningNumber = _preference.PurchaseOrderStartingNumber;
                            }
                            else if (_init && _mode == DocumentSerialMode.Auto)
                            {
                                RunningNumber = _preference.PurchaseOrderStartingNumber;
                                DocumentDate = new DateTime(_preference.PurchaseOrderStartingYear.Value, _preference.PurchaseOrderStartingMonth.Value, 1);
                            }
                        }
                        // If neither condition holds, RunningNumber stays 1.
                        break;

                    }
                case DocumentTypes.PURCHASE:
                    {
                        Purchase doc = new Purchase();

                        // Companies created before a fixed cut-off, whose running-number settings
                        // changed before a second cut-off and whose purchase numbering changed
                        // before a third or never, use the first query. All others use the same
                        // query shape as purchase orders.
                        if (CurrentCompany.CreatedOn <= new DateTime(2016, 04, 11)
                            && CurrentCompany.CompanyPreferences.RunningNumberSettingsModifiedOn != null
                            && CurrentCompany.CompanyPreferences.RunningNumberSettingsModifiedOn <= new DateTime(2016, 04, 11, 13, 00, 00)
                            && ((CurrentCompany.CompanyPreferences.PurchaseRunningNumberModifiedOn != null && CurrentCompany.CompanyPreferences.PurchaseRunningNumberModifiedOn <= new DateTime(2017, 02, 22, 16, 00, 00)) || CurrentCompany.CompanyPreferences.PurchaseRunningNumberModifiedOn == null)
                            )
                        {
                            // This query always filters by month, even under ByYear, and has no
                            // CreatedOn condition.
                            doc = db.Purchase.Where(doc
                                => doc.CompanyId == CurrentCompany.Id
                                && !doc.IsDelete && doc.DocumentDate.Month == _month
                                && doc.DocumentDate.Year == _year
                                && doc.DocumentSerialNoPrefix != default(long?)
                                && doc.RunningNumberType == (int)_preference.RunningNumberType)
                                .OrderByDescending(ob => ob.Id).FirstOrDefault();

                        }
                        else
                        {
                            doc = db.Purchase
                                .WhereIf(_preference.PurchaseRunningNumberModifiedOn != null
                                                        && ((_preference.RunningNumberType == RunningNumberType.ByYear && _preference.PurchaseStartingYear == _year)
                                                            || (_preference.PurchaseStartingMonth == _month && _preference.PurchaseStartingYear == _year)),
                                                        doc => doc.CreatedOn >= _preference.PurchaseRunningNumberModifiedOn)
                                .WhereIf(_preference.RunningNumberType != RunningNumberType.ByYear, doc => doc.DocumentDate.Month == _month)
                                .Where(doc => doc.CompanyId == CurrentCompany.Id
                                        && !doc.IsDelete && doc.DocumentDate.Year == _year
                                        && doc.DocumentSerialNoPrefix != default(long?)
                                        && doc.RunningNumberType == (int)_preference.RunningNumberType)
                                .OrderByDescending(ob => ob.Id)
                                .FirstOrDefault();
                        }
                        if (doc != null)
                        {
                            // Both queries feed the same parsing, so the digit width follows the
                            // current running type, whichever query found the document.
                            RunningNumber = _preference.RunningNumberType == RunningNumberType.ByYear ? long.Parse(doc.DocumentSerial.GetLast(6)) + 1 : long.Parse(doc.DocumentSerial.GetLast(4)) + 1;
                        }
                        else
                        {
                            if (_preference.RunningNumberType == RunningNumberType.ByYear
                                || (_month == _preference.PurchaseStartingMonth && _year == _preference.PurchaseStartingYear))
                            {
                                RunningNumber = _preference.PurchaseStartingNumber;
                            }
                            else if (_init && _mode == DocumentSerialMode.Auto)
                            {
                                RunningNumber = _preference.PurchaseStartingNumber;
                                DocumentDate = new DateTime(_preference.PurchaseStartingYear.Value, _preference.PurchaseStartingMonth.Value, 1);
                            }
                        }
                        break;
                    }
                case DocumentTypes.QUOTATION:
                    {
                        // Quotations repeat the purchase-order query and fallback, using the
                        // Quotation preference fields.
                        Quotation doc = db.Quotation.WhereIf(_preference.QuotationRunningNumberModifiedOn != null
                                                    && ((_preference.RunningNumberType == RunningNumberType.ByYear && _preference.QuotationStartingYear == _year)
                                                        || (_preference.QuotationStartingMonth == _month && _preference.QuotationStartingYear == _year)),
                                                    doc => doc.CreatedOn >= _preference.QuotationRunningNumberModifiedOn)
                            .WhereIf(_preference.RunningNumberType != RunningNumberType.ByYear, doc => doc.DocumentDate.Month == _month)
                            .Where(doc => doc.CompanyId == CurrentCompany.Id
                                    && !doc.IsDelete && doc.DocumentDate.Year == _year
                                    && doc.DocumentSerialNoPrefix != default(long?)
                                    && doc.RunningNumberType == (int)_preference.RunningNumberType)
                            .OrderByDescending(ob => ob.Id)
                            .FirstOrDefault();
                        if (doc != null)
                        {
                            RunningNumber = _preference.RunningNumberType == RunningNumberType.ByYear ? long.Parse(doc.DocumentSerial.GetLast(6)) + 1 : long.Parse(doc.DocumentSerial.GetLast(4)) + 1;
                        }
                        else
                        {
                            if (_preference.RunningNumberType == RunningNumberType.ByYear
                                || (_month == _preference.QuotationStartingMonth && _year == _preference.QuotationStartingYear))
                            {
                                RunningNumber = _preference.QuotationStartingNumber;
                            }
                            else if (_init && _mode == DocumentSerialMode.Auto)
                            {
                                RunningNumber = _preference.QuotationStartingNumber;
                                DocumentDate = new DateTime(_preference.QuotationStartingYear.Value, _preference.QuotationStartingMonth.Value, 1);
                            }
                        }
                        break;
                    }
                case DocumentTypes.BILLING_NOTE:
                    {
                        // Billing notes repeat the same pattern with the BillingNote preference
                        // fields.
                        BillingNote doc = db.BillingNote.WhereIf(_preference.BillingNoteRunningNumberModifiedOn != null
                                                    && ((_preference.RunningNumberType == RunningNumberType.ByYear && _preference.BillingNoteStartingYear == _year)
                                                        || (_preference.BillingNoteStartingMonth == _month && _preference.BillingNoteStartingYear == _year)),
                                                    doc => doc.CreatedOn >= _preference.BillingNoteRunningNumberModifiedOn)
                            .WhereIf(_preference.RunningNumberType != RunningNumberType.ByYear, doc => doc.DocumentDate.Month == _month)
                            .Where(doc => doc.CompanyId == CurrentCompany.Id
                                    && !doc.IsDelete && doc.DocumentDate.Year == _year
                                    && doc.DocumentSerialNoPrefix != default(long?)
                                    && doc.RunningNumberType == (int)_preference.RunningNumberType)
                            .OrderByDescending(ob => ob.Id)
                            .FirstOrDefault();
                        if (doc != null)
                        {
                            RunningNumber = _preference.RunningNumberType == RunningNumberType.ByYear ? long.Parse(doc.DocumentSerial.GetLast(6)) + 1 : long.Parse(doc.DocumentSerial.GetLast(4)) + 1;
                        }
                        else
                        {
                            if (_preference.RunningNumberType == RunningNumberType.ByYear
                                || (_month == _preference.BillingNoteStartingMonth && _year == _preference.BillingNoteStartingYear))
                            {
                                RunningNumber = _preference.BillingNoteStartingNumber;
                            }
                            else if (_init && _mode == DocumentSerialMode.Auto)
                            {
                                RunningNumber = _preference.BillingNoteStartingNumber;
                                DocumentDate = new DateTime(_preference.BillingNoteStartingYear.Value, _preference.BillingNoteStartingMonth.Value, 1);
                            }
                        }
                        break;
                    }
                case DocumentTypes.RECEIPT:
                    {
                        // Receipts repeat the same pattern with the Receipt preference fields.
                        Receipt doc = db.Receipt.WhereIf(_preference.ReceiptRunningNumberModifiedOn != null
                                                    && ((_preference.RunningNumberType == RunningNumberType.ByYear && _preference.ReceiptStartingYear == _year)
                                                        || (_preference.ReceiptStartingMonth == _month && _preference.ReceiptStartingYear == _year)),
                                                    doc => doc.CreatedOn >= _preference.ReceiptRunningNumberModifiedOn)
                            .WhereIf(_preference.RunningNumberType != RunningNumberType.ByYear, doc => doc.DocumentDate.Month == _month)
                            .Where(doc => doc.CompanyId == CurrentCompany.Id
                                    && !doc.IsDelete && doc.DocumentDate.Year == _year
                                    && doc.DocumentSerialNoPrefix != default(long?)
                                    && doc.RunningNumberType == (int)_preference.RunningNumberType)
                            .OrderByDescending(ob => ob.Id)
                            .FirstOrDefault();
                        if (doc != null)
                        {
                            RunningNumber = _preference.RunningNumberType == RunningNumberType.ByYear ? long.Parse(doc.DocumentSerial.GetLast(6)) + 1 : long.Parse(doc.DocumentSerial.GetLast(4)) + 1;
                        }
                        else
                        {
                            if (_preference.RunningNumberType == RunningNumberType.ByYear
                                || (_month == _preference.ReceiptStartingMonth && _year == _preference.ReceiptStartingYear))
                            {
                                RunningNumber = _preference.ReceiptStartingNumber;
                            }
                            else if (_init && _mode == DocumentSerialMode.Auto)
                            {
                                RunningNumber = _preference.ReceiptStartingNumber;
                                DocumentDate = new DateTime(_preference.ReceiptStartingYear.Value, _preference.ReceiptStartingMonth.Value, 1);
                            }
                        }
                        break;
                    }
                case DocumentTypes.INVOICE:
                    {
                        // Invoices repeat the same pattern with the Invoice preference fields.
                        Invoice doc = db.Invoice.WhereIf(_preference.InvoiceRunningNumberModifiedOn != null
                                                    && ((_preference.RunningNumberType == RunningNumberType.ByYear && _preference.InvoiceStartingYear == _year)
                                                        || (_preference.InvoiceStartingMonth == _month && _preference.InvoiceStartingYear == _year)),
                                                    doc => doc.CreatedOn >= _preference.InvoiceRunningNumberModifiedOn)
                            .WhereIf(_preference.RunningNumberType != RunningNumberType.ByYear, doc => doc.DocumentDate.Month == _month)
                            .Where(doc => doc.CompanyId == CurrentCompany.Id
                                    && !doc.IsDelete && doc.DocumentDate.Year == _year
                                    && doc.DocumentSerialNoPrefix != default(long?)
                                    && doc.RunningNumberType == (int)_preference.RunningNumberType)
                            .OrderByDescending(ob => ob.Id)
                            .FirstOrDefault();

                        if (doc != null)
                        {
                            RunningNumber = _preference.RunningNumberType == RunningNumberType.ByYear ? long.Parse(doc.DocumentSerial.GetLast(6)) + 1 : long.Parse(doc.DocumentSerial.GetLast(4)) + 1;
                        }
                        else
                        {
                            if (_preference.RunningNumberType == RunningNumberType.ByYear
                                || (_month == _preference.InvoiceStartingMonth && _year == _preference.InvoiceStartingYear))
                            {
                                RunningNumber = _preference.InvoiceStartingNumber;
                            }
                            else if (_init && _mode == DocumentSerialMode.Auto)
                            {
                                RunningNumber = _preference.InvoiceStartingNumber;
                                DocumentDate = new DateTime(_preference.InvoiceStartingYear.Value, _preference.InvoiceStartingMonth.Value, 1);
                            }
                        }
                        break;
                    }
                case DocumentTypes.WITHHOLDING_TAX:
                    {
                        // Withholding tax always filters by month and year. It ignores the running
                        // type and the modified-on time, so the width below is always four digits.
                        WithholdingTax doc = db.WithholdingTax.Where(doc => doc.CompanyId == CurrentCompany.Id
                                && !doc.IsDelete && doc.DocumentDate.Month == _month
                                && doc.DocumentDate.Year == _year
                                && doc.DocumentSerialNoPrefix != default(long?))
                                .OrderByDescending(ob => ob.Id)
                                .FirstOrDefault();
                        if (doc != null)
                        {
                            RunningNumber = long.Parse(doc.DocumentSerial.GetLast(4)) + 1;
                        }
                        else
                        {
                            // Only the exact starting month and year restart the count. There is
                            // no ByYear shortcut here.
                            if (_month == _preference.WithHoldingTaxStartingMonth && _year == _preference.WithHoldingTaxStartingYear)
                            {
                                RunningNumber = _preference.WithHoldingTaxStartingNumber;
                            }
                            else if (_init && _mode == DocumentSerialMode.Auto)
                            {
                                RunningNumber = _preference.WithHoldingTaxStartingNumber;
                                // Unlike the earlier cases, the date is moved only when both
                                // starting fields have values, so missing settings keep the
                                // caller's date instead of throwing.
                                if (_preference.WithHoldingTaxStartingYear.HasValue
                                    && _preference.WithHoldingTaxStartingMonth.HasValue)
                                {
                                    DocumentDate = new DateTime(_preference.WithHoldingTaxStartingYear.Value, _preference.WithHoldingTaxStartingMonth.Value, 1);
                                }
                            }
                        }
                        break;
                    }
                case DocumentTypes.EXPENSE:
                    {
                        // Expense lists follow the withholding-tax rules: month and year filter,
                        // four digits, no running-type or modified-on filter.
                        ExpenseList doc = db.ExpenseList.Where(doc => doc.CompanyId == CurrentCompany.Id
                                && !doc.IsDelete && doc.DocumentDate.Month == _month
                                && doc.DocumentDate.Year == _year
                                && doc.DocumentSerialNoPrefix != default(long?))
                                .OrderByDescending(ob => ob.Id)
                                .FirstOrDefault();
                        if (doc != null)
                        {
                            RunningNumber = long.Parse(doc.DocumentSerial.GetLast(4)) + 1;
                        }
                        else
                        {
                            if (_month == _preference.ExpenseStartingMonth && _year == _preference.ExpenseStartingYear)
                            {
                                RunningNumber = _preference.ExpenseStartingNumber;
                            }
                            else if (_init && _mode == DocumentSerialMode.Auto)
                            {
                                RunningNumber = _preference.ExpenseStartingNumber;
                                if (_preference.ExpenseStartingYear.HasValue
                                    && _preference.ExpenseStartingMonth.HasValue)
                                {
                                    DocumentDate = new DateTime(_preference.ExpenseStartingYear.Value, _preference.ExpenseStartingMonth.Value, 1);
                                }
                            }
                        }
                        break;
                    }
                case DocumentTypes.ADJUST_INVENTORY:
                    {
                        // Inventory adjustments are the stock-increase and stock-decrease entries
                        // of ProductInventory. They are dated by PublishedOn rather than
                        // DocumentDate and are not filtered on a serial prefix.
                        ProductInventory doc = db.ProductInventory.Where(doc => doc.CompanyId == CurrentCompany.Id
                               && (doc.Type == InventoryType.StockDecreased || doc.Type == InventoryType.StockIncreased) && !doc.IsDelete
                               && doc.PublishedOn.Month == _month && doc.PublishedOn.Year == _year)
                               .OrderByDescending(ob => ob.Id)
                               .FirstOrDefault();
                        if (doc != null)
                        {
                            RunningNumber = long.Parse(doc.DocumentSerial.GetLast(4)) + 1;
                        }
                        else
                        {
                            if (_month == _preference.AdjustInventoryStartingMonth && _year == _preference.AdjustInventoryStartingYear)
                            {
                                RunningNumber = _preference.AdjustInventoryStartingNumber;
                            }
                            else if (_init && _mode == DocumentSerialMode.Auto)
                            {
                                RunningNumber = _preference.AdjustInventoryStartingNumber;
                                if (_preference.AdjustInventoryStartingYear.HasValue
                                    && _preference.AdjustInventoryStartingMonth.HasValue)
                                {
                                    DocumentDate = new DateTime(_preference.AdjustInventoryStartingYear.Value, _preference.AdjustInventoryStartingMonth.Value, 1);
                                }
                            }
                        }
                        break;
                    }
                case DocumentTypes.CREDIT_NOTE:
                    {
                        // Credit notes repeat the purchase-order pattern with the CreditNote
                        // preference fields.
                        CreditNote doc = db.CreditNote.WhereIf(_preference.CreditNoteRunningNumberModifiedOn != null
                                                    && ((_preference.RunningNumberType == RunningNumberType.ByYear && _preference.CreditNoteStartingYear == _year)
                                                        || (_preference.CreditNoteStartingMonth == _month && _preference.CreditNoteStartingYear == _year)),
                                                    doc => doc.CreatedOn >= _preference.CreditNoteRunningNumberModifiedOn)
                            .WhereIf(_preference.RunningNumberType != RunningNumberType.ByYear, doc => doc.DocumentDate.Month == _month)
                            .Where(doc => doc.CompanyId == CurrentCompany.Id
                                    && !doc.IsDelete && doc.DocumentDate.Year == _year
                                    && doc.DocumentSerialNoPrefix != default(long?)
                                    && doc.RunningNumberType == (int)_preference.RunningNumberType)
                            .OrderByDescending(ob => ob.Id)
                            .FirstOrDefault();

                        if (doc != null)
                        {
                            RunningNumber = _preference.RunningNumberType == RunningNumberType.ByYear ? long.Parse(doc.DocumentSerial.GetLast(6)) + 1 : long.Parse(doc.DocumentSerial.GetLast(4)) + 1;
                        }
                        else
                        {
                            if (_preference.RunningNumberType == RunningNumberType.ByYear
                                || (_month == _preference.CreditNoteStartingMonth && _year == _preference.CreditNoteStartingYear))
                            {
                                RunningNumber = _preference.CreditNoteStartingNumber;
                            }
                            else if (_init && _mode == DocumentSerialMode.Auto)
                            {
                                RunningNumber = _preference.CreditNoteStartingNumber;
                                DocumentDate = new DateTime(_preference.CreditNoteStartingYear.Value, _preference.CreditNoteStartingMonth.Value, 1);
                            }
                        }
                        break;
                    }
                case DocumentTypes.DEBIT_NOTE:
                    {
                        // Debit notes repeat the pattern with the DebitNote preference fields.
                        DebitNote doc = db.DebitNote.WhereIf(_preference.DebitNoteRunningNumberModifiedOn != null
                                                    && ((_preference.RunningNumberType == RunningNumberType.ByYear && _preference.DebitNoteStartingYear == _year)
                                                        || (_preference.DebitNoteStartingMonth == _month && _preference.DebitNoteStartingYear == _year)),
                                                    doc => doc.CreatedOn >= _preference.DebitNoteRunningNumberModifiedOn)
                            .WhereIf(_preference.RunningNumberType != RunningNumberType.ByYear, doc => doc.DocumentDate.Month == _month)
                            .Where(doc => doc.CompanyId == CurrentCompany.Id
                                    && !doc.IsDelete && doc.DocumentDate.Year == _year
                                    && doc.DocumentSerialNoPrefix != default(long?)
                                    && doc.RunningNumberType == (int)_preference.RunningNumberType)
                            .OrderByDescending(ob => ob.Id)
                            .FirstOrDefault();
                        if (doc != null)
                        {
                            RunningNumber = _preference.RunningNumberType == RunningNumberType.ByYear ? long.Parse(doc.DocumentSerial.GetLast(6)) + 1 : long.Parse(doc.DocumentSerial.GetLast(4)) + 1;
                        }
                        else
                        {
                            if (_preference.RunningNumberType == RunningNumberType.ByYear
                                || (_month == _preference.DebitNoteStartingMonth && _year == _preference.DebitNoteStartingYear))
                            {
                                RunningNumber = _preference.DebitNoteStartingNumber;
                            }
                            else if (_init && _mode == DocumentSerialMode.Auto)
                            {
                                RunningNumber = _preference.DebitNoteStartingNumber;
                                DocumentDate = new DateTime(_preference.DebitNoteStartingYear.Value, _preference.DebitNoteStartingMonth.Value, 1);
                            }
                        }
                        break;
                    }
                case DocumentTypes.CASH_INVOICE:
                    {
                        // Cash invoices repeat the pattern with the CashInvoice preference fields.
                        // The type is fully qualified in the declaration.
                        Dallanix.Data.Models.CashInvoice doc = db.CashInvoice.WhereIf(_preference.CashInvoiceRunningNumberModifiedOn != null
                                                    && ((_preference.RunningNumberType == RunningNumberType.ByYear && _preference.CashInvoiceStartingYear == _year)
                                                        || (_preference.CashInvoiceStartingMonth == _month && _preference.CashInvoiceStartingYear == _year)),
                                                    doc => doc.CreatedOn >= _preference.CashInvoiceRunningNumberModifiedOn)
                            .WhereIf(_preference.RunningNumberType != RunningNumberType.ByYear, doc => doc.DocumentDate.Month == _month)
                            .Where(doc => doc.CompanyId == CurrentCompany.Id
                                    && !doc.IsDelete && doc.DocumentDate.Year == _year
                                    && doc.DocumentSerialNoPrefix != default(long?)
                                    && doc.RunningNumberType == (int)_preference.RunningNumberType)
                            .OrderByDescending(ob => ob.Id)
                            .FirstOrDefault();
                        if (doc != null)
                        {
                            RunningNumber = _preference.RunningNumberType == RunningNumberType.ByYear ? long.Parse(doc.DocumentSerial.GetLast(6)) + 1 : long.Parse(doc.DocumentSerial.GetLast(4)) + 1;
                        }
                        else
                        {
                            if (_preference.RunningNumberType == RunningNumberType.ByYear
                                || (_month == _preference.CashInvoiceStartingMonth && _year == _preference.CashInvoiceStartingYear))
                            {
                                RunningNumber = _preference.CashInvoiceStartingNumber;
                            }
                            else if (_init && _mode == DocumentSerialMode.Auto)
                            {
                                RunningNumber = _preference.CashInvoiceStartingNumber;
                                DocumentDate = new DateTime(_preference.CashInvoiceStartingYear.Value, _preference.CashInvoiceStartingMonth.Value, 1);
                            }
                        }
                        break;
                    }
            }
            return RunningNumber;
        }

        /// <summary>
        /// Looks for the ticket whose date parts match the running type: none for Default, the year
        /// for ByYear, year and month for ByMonth, and year, month and day for ByDay. On a match it
        /// returns true with ticketNumber set to the ticket's number plus one. Otherwise it returns
        /// false with ticketNumber 0.
        /// </summary>
        internal static bool _isDocumentSerialTicketExists(Company CurrentCompany, InvoicingEntities db, DocumentTypes DocType, DateTime Date, RunningNumberType RunningType, out long ticketNumber)
        {
            DocumentSerialTicket documentSerialTicket = null;
            ticketNumber = 0;
            switch (RunningType)
            {
                case RunningNumberType.Default:
                    documentSerialTicket = db.DocumentSerialTicket.Where(t => t.CompanyId == CurrentCompany.Id && t.DocumentType == DocType
                                                            && t.RunningNumberType == RunningType).FirstOrDefault(); break;
                case RunningNumberType.ByYear:
                    documentSerialTicket = db.DocumentSerialTicket.Where(t => t.CompanyId == CurrentCompany.Id && t.DocumentType == DocType
                                                        && t.RunningNumberYear == Date.Year
                                                        && t.RunningNumberType == RunningType).FirstOrDefault(); break;
                case RunningNumberType.ByMonth:
                    documentSerialTicket = db.DocumentSerialTicket.Where(t => t.CompanyId == CurrentCompany.Id && t.DocumentType == DocType
                                                        && t.RunningNumberYear == Date.Year && t.RunningNumberMonth == Date.Month
                                                        && t.RunningNumberType == RunningType).FirstOrDefault();
                    break;
                case RunningNumberType.ByDay:
                    documentSerialTicket = db.DocumentSerialTicket.Where(t => t.CompanyId == CurrentCompany.Id && t.DocumentType == DocType
                                                        && t.RunningNumberYear == Date.Year && t.RunningNumberMonth == Date.Month && t.RunningNumberDay == Date.Day
                                                        && t.RunningNumberType == RunningType).FirstOrDefault(); break;
            }
            // ByYearMonth and any other unlisted type fall through the switch with no query, so
            // the result is false.
            if (documentSerialTicket != null)
            {
                ticketNumber = documentSerialTicket.RunningNumber + 1;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the cached last number plus one, or 0 for a miss, a stored 0, or any Redis or
        /// conversion failure. Callers treat 0 as "look in the database". The key is
        /// "DocumentSerial:{companyId}:{type}", with ":{year}:{month}" added for ByMonth,
        /// ":{year}:{month}:{day}" for ByDay, and ":{year}" for ByYear and ByYearMonth. Company 42,
        /// type 3, ByMonth in month 7 of year Y gives "DocumentSerial:42:3:Y:7".
        /// </summary>
        public static int GetDocumentSerialFromRedis(Company CurrentCompany, DocumentTypes DocType, DateTime Date, RunningNumberType RunningType)
        {
            try
            {
                string key = "DocumentSerial:" + CurrentCompany.Id.ToString() + ":" + ((int)DocType).ToString();
                switch (RunningType)
                {
                    case RunningNumberType.ByMonth:
                        key = key + ":" + Date.Year.ToString() + ":" + Date.Month.ToString(); break;
                    case RunningNumberType.ByDay:
                        key = key + ":" + Date.Year.ToString() + ":" + Date.Month.ToString() + ":" + Date.Day.ToString(); break;
                    // Default uses the key with no date part; ByYearMonth counts per year.
                    default:
                        if (RunningType == RunningNumberType.ByYear || RunningType == RunningNumberType.ByYearMonth)
                        {
                            key = key + ":" + Date.Year.ToString();
                        }
                        break;
                }

                // A missing key converts to 0. A value that cannot convert to int throws, and the
                // catch below turns that into 0.
                int lastNumber = (int)RedisService.Connect().StringGet(key);
                // A stored 14 returns 15. A stored -1 returns 0, so it also reads as a miss.
                return lastNumber == 0 ? 0 : lastNumber + 1;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Writes RunningNumber under the same key shape GetDocumentSerialFromRedis builds, so a
        /// write and a later read with the same company, type, running type and date hit the same
        /// entry. Callers pass the number minus one because the read adds one.
        /// </summary>
        public static void SetDocumentSerialToRedis(Company CurrentCompany, DocumentTypes DocType, DateTime Date, RunningNumberType RunningType, long RunningNumber)
        {
            try
            {
                string key = "DocumentSerial:" + CurrentCompany.Id.ToString() + ":" + ((int)DocType).ToString();
                switch (RunningType)
                {
                    case RunningNumberType.ByMonth:
                        key = key + ":" + Date.Year.ToString() + ":" + Date.Month.ToString(); break;
                    case RunningNumberType.ByDay:
                        key = key + ":" + Date.Year.ToString() + ":" + Date.Month.ToString() + ":" + Date.Day.ToString(); break;
                    default:
                        if (RunningType == RunningNumberType.ByYear || RunningType == RunningNumberType.ByYearMonth)
                        {
                            key = key + ":" + Date.Year.ToString();
                        }
                        break;
                }

                // StringSet is called without an expiry, so the value stays until it is
                // overwritten. Any failure is swallowed, leaving whatever the key held before.
                RedisService.Connect().StringSet(key, RunningNumber);
            }
            catch { }
        }
        #endregion private
    }
}
