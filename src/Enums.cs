namespace Dallanix.Data
{
    public enum AISDateTimeFormat
    {
        YearMonthDay
    }

    /// <summary>
    /// SplitAddress splits the local address for local and the foreign address otherwise.
    /// </summary>
    public enum AddressLanguange
    {
        local,
        foreign
    }

    public enum AdjustInventoryReason
    {
    }

    /// <summary>
    /// Member names are package names (PackageListDataHandler.FindByName parses them); FreeTrial is
    /// read by GetFreeTrialPackage.
    /// </summary>
    public enum AISPackages
    {
        FreeTrial,
        AIS_Pack_60_60B,
        AIS_70_75B
    }

    public enum AuditState
    {
    }

    /// <summary>
    /// Member names are LblBank keys (bank account select items read LblBank by AccountType.ToString()).
    /// </summary>
    public enum BankAccountType
    {
        SavingAccount,
        CurrentAccount,
        DepositAccount,
        CreditCardAccount
    }

    public enum BankingChannelsStatus
    {
    }

    /// <summary>
    /// Members as named by the BankMenuItem comments.
    /// </summary>
    public enum BankingChannelType
    {
        Bank,
        CreditCard,
        MoneyTransferOutCard,
        WithdrawAndOtherInCash,
        WithdrawAndOtherCash
    }

    public enum BankingTransactionType
    {
    }

    public enum BankTransferType
    {
    }

    public enum BatchFillingStatus
    {
    }

    public enum BatchTaxFilingStatus
    {
    }

    /// <summary>
    /// Member names are LblBillingNote keys (DataExtensions.ToStatusList and TranslateStatus read the
    /// label by name).
    /// </summary>
    public enum BillingNoteStatus
    {
        Awaiting,
        Approved,
        ApprovedAndProcessed,
        Void
    }

    /// <summary>
    /// Order matters: BookOfAccountMongoHandler filters with Gt(Deleted) for every live row and
    /// Gte(Approved) for Approved and Void rows.
    /// </summary>
    public enum BookOfAccountStatus
    {
        Deleted,
        Saved,
        Approved,
        Void
    }

    public enum CashInvoiceStatus
    {
    }

    /// <summary>
    /// Assets and Expenses take debits as increases, the other categories credits
    /// (BookOfAccountMongoHandler). Names as in LblGeneralLedger.
    /// </summary>
    public enum ChartOfAccountCategory
    {
        Assets,
        Liabilities,
        Equity,
        Revenue,
        Expenses
    }

    public enum ChartOfAccountId
    {
    }

    /// <summary>
    /// General (0) is a company that is neither hotel nor restaurant and gets the ordinary headers.
    /// </summary>
    public enum CompanyTypeEnum
    {
        General,
        Hotel,
        Restaurant
    }

    public enum CompanyUserStatus
    {
    }

    public enum ConditionsOfWithholdingTax
    {
    }

    public enum ContactGroups
    {
    }

    public enum ConversionBalanceStatus
    {
    }

    public enum CouponType
    {
    }

    /// <summary>
    /// Member names are also LblAccountingHubShared keys (GetViewPortHeader reads the verb by mode name).
    /// </summary>
    public enum CreateUpdateMode
    {
        Add,
        AddAfterDelete,
        Create,
        Import,
        Insert,
        Update
    }

    public enum CreditCardType
    {
    }

    /// <summary>
    /// Member names are LblCreditNote keys (DataExtensions.ToStatusList and TranslateStatus read the
    /// label by name).
    /// </summary>
    public enum CreditNoteStatus
    {
        Awaiting,
        ApprovedAndProcessed,
        Paid,
        Void
    }

    /// <summary>
    /// None (0) is what stored documents without the field read as.
    /// </summary>
    public enum CreditTypes
    {
        None,
        Credit,
        DueDate
    }

    /// <summary>
    /// ToString() gives the ISO names "th"/"en" (used as CultureInfo names and compared with
    /// TwoLetterISOLanguageName), and Enum.Parse of the UI culture's two-letter code finds them; Thai
    /// and English are the same values, each declared right after its twin.
    /// </summary>
    public enum CultureType
    {
        th,
        Thai = th,
        en,
        English = en
    }

    /// <summary>
    /// Foreign currency of a document (IForeignCurrencyDocument names USD).
    /// </summary>
    public enum Currency
    {
        USD
    }

    /// <summary>
    /// One list for the three date-range builders: journal entries (CurrentMonth..DateRange;
    /// CurrentMonth is the default), documents (TODAY..OVERDUE) and payroll (THIS_MONTH, MONTH,
    /// THIS_YEAR, YEAR, RANGE). A value without a case in a builder leaves the query unfiltered, so the
    /// default 0 (which DocumentDataHandler resets Range to) filters no document list.
    /// </summary>
    public enum DataRange
    {
        CurrentMonth,
        ByMonth,
        Quarterly,
        Year,
        DateRange,
        TODAY,
        MONTH,
        YEAR,
        CURRENT_YEAR,
        FROM_UNTIL_DATE,
        OVERDUE,
        THIS_MONTH,
        THIS_YEAR,
        RANGE
    }

    /// <summary>
    /// The date a list filters and sorts on. Default (the unset value) takes the callers' default
    /// predicate or key (DataExtensions' default case); the other three pick their own.
    /// </summary>
    public enum DateType
    {
        Default,
        PublishedOn,
        DueDate,
        TransferDate
    }

    /// <summary>
    /// Member names are LblDebitNote keys (DataExtensions.ToStatusList and TranslateStatus read the
    /// label by name).
    /// </summary>
    public enum DebitNoteStatus
    {
        Awaiting,
        ApprovedAndProcessed,
        Paid,
        Void
    }

    public enum DeductionType
    {
    }

    public enum DepositDocumentType
    {
    }

    public enum DocumentChangeStatusState
    {
    }

    public enum DocumentCreateUpdateState
    {
    }

    public enum DocumentElasticsearchState
    {
    }

    public enum DocumentReferenceRedisState
    {
    }

    public enum DocumentReferenceTypes
    {
        Normal
    }

    public enum DocumentTemplates
    {
        Template_A4,
        Template_A5,
        Template_e
    }

    /// <summary>
    /// The serial code (DocumentSerialExtensions) names the types in UPPER_SNAKE: those names are
    /// aliases of the PascalCase ones. Each alias is declared right after its twin, so the declaration
    /// order stays sorted by value and ToString() gives the PascalCase name. Expense and EXPENSE are the
    /// expense document (ExpenseList).
    /// </summary>
    public enum DocumentTypes
    {
        PurchaseOrder,
        PURCHASE_ORDER = PurchaseOrder,
        Purchase,
        PURCHASE = Purchase,
        Quotation,
        QUOTATION = Quotation,
        BillingNote,
        BILLING_NOTE = BillingNote,
        Invoice,
        INVOICE = Invoice,
        Receipt,
        RECEIPT = Receipt,
        WHT,
        WITHHOLDING_TAX = WHT,
        ExpenseList,
        Expense = ExpenseList,
        EXPENSE = ExpenseList,
        CreditNote,
        CREDIT_NOTE = CreditNote,
        DebitNote,
        DEBIT_NOTE = DebitNote,
        ReceivableInvoice,
        RECEIVABLE_INVOICE = ReceivableInvoice,
        CashInvoice,
        CASH_INVOICE = CashInvoice,
        BillingNotePartial,
        InvoicePartial,
        ADJUST_INVENTORY
    }

    public enum EmployeeHistoryType
    {
    }

    public enum EmployeeTypes
    {
    }

    public enum Entity
    {
        Juristic,
        Layperson
    }

    public enum ETaxEmailStatus
    {
    }

    public enum ExpenseCategoryViewTypes
    {
    }

    public enum ExpenseStatus
    {
    }

    /// <summary>
    /// BUY is the buying side, the same value as Payable.
    /// </summary>
    public enum FinancialActions
    {
        Payable,
        BUY = Payable,
        Receivable
    }

    public enum FinancialTransactionType
    {
        Debit,
        Credit,
        Advance,
        Expense
    }

    public enum FiscalYearStatus
    {
    }

    public enum FixedAssetStatus
    {
    }

    public enum FixedAssetType
    {
    }

    public enum FixedAssetUpdateType
    {
    }

    public enum GenderPrefix
    {
    }

    public enum IncomeType
    {
    }

    /// <summary>
    /// Importing (stock in from purchases) and Exporting (stock out by invoices) are the same values as
    /// PURCHASE and SALES.
    /// </summary>
    public enum InventoryType
    {
        PURCHASE,
        Importing = PURCHASE,
        SALES,
        Exporting = SALES,
        OPENING_STOCK,
        PURCHASE_RECEIPT,
        DELIVERY_ORDER,
        StockIncreased,
        StockDecreased
    }

    /// <summary>
    /// Member names are LblInvoice keys (DataExtensions.ToStatusList and TranslateStatus read the
    /// label by name).
    /// </summary>
    public enum InvoiceStatus
    {
        Awaiting,
        InvoiceDelivered,
        InvoiceReceived,
        Paid,
        Void
    }

    public enum InvoiceUnit
    {
    }

    /// <summary>
    /// Approved (0) is a live entry; Delete entries are left out of every list.
    /// </summary>
    public enum JournalEntryStatus
    {
        Approved,
        void_,
        Delete
    }

    public enum JournalEntryTemplateType
    {
    }

    public enum KConnectProductCode
    {
    }

    /// <summary>
    /// ascending and DESC are the two directions; the alphabetical pair sorts journal entries by serial.
    /// </summary>
    public enum OrderBy
    {
        ascending,
        DESC,
        alphabeticalAscending,
        alphabeticalDescending
    }

    public enum OtherChannelsType
    {
    }

    public enum PackageStatus
    {
    }

    public enum PaidPeriod
    {
        PeriodOne,
        Daily
    }

    /// <summary>
    /// Cash is 1, the column default of Invoice.PartialPaymentMethod.
    /// </summary>
    public enum PartialPaymentMethod
    {
        Cash = 1
    }

    public enum PaymentChannelsType
    {
    }

    public enum PaymentMethod
    {
    }

    public enum PaynowStatus
    {
    }

    public enum PayrollDetailStatus
    {
    }

    public enum PayrollQueueStatus
    {
    }

    public enum PayrollStatus
    {
    }

    public enum PeriodType
    {
    }

    public enum Platform
    {
    }

    public enum ProductDiscountTypes
    {
    }

    public enum ProductNonInventoryType
    {
    }

    public enum ProductTypes
    {
        Stock,
        Product,
        SERVICE
    }

    /// <summary>
    /// Member names are LblPurchaseOrder keys (DataExtensions.ToStatusList and TranslateStatus read the
    /// label by name).
    /// </summary>
    public enum PurchaseOrderStatus
    {
        Awaiting,
        Approved,
        ApprovedAndProcessed,
        Paid,
        Void
    }

    /// <summary>
    /// Member names are LblPurchaseOrder keys (DataExtensions.ToStatusList and TranslateStatus read the
    /// label by name).
    /// </summary>
    public enum PurchaseStatus
    {
        Awaiting,
        Approved,
        ApprovedAndProcessed,
        Paid,
        Void
    }

    public enum QueueStatus
    {
    }

    /// <summary>
    /// Member names are LblQuotation keys (DataExtensions.ToStatusList and TranslateStatus read the
    /// label by name).
    /// </summary>
    public enum QuotationStatus
    {
        Awaiting,
        Approved,
        ApprovedAndProcessed,
        InvoicePartials,
        InvoicePartialsProcessed,
        BillingNotePartials,
        BillingNotePartialsProcessed,
        Rejected
    }

    /// <summary>
    /// Member names are LblReceipt keys (DataExtensions.ToStatusList and TranslateStatus read the
    /// label by name).
    /// </summary>
    public enum ReceiptStatus
    {
        Awaiting,
        InvoiceDelivered,
        Paid,
        Void
    }

    public enum ReceivableInvoiceStatus
    {
    }

    public enum RemainingCollectedType
    {
    }

    public enum ResetStatus
    {
    }

    public enum ResetType
    {
    }

    /// <summary>
    /// Completed is 1, as [DefaultValue(1)] and [DefaultValue(RuleCompileStatus.Completed)] agree.
    /// </summary>
    public enum RuleCompileStatus
    {
        Completed = 1
    }

    /// <summary>
    /// How a document serial counts: Default never restarts, the By* kinds restart per period. Purchase,
    /// Expense, WHT and Advance pick the serial width read back by DocumentExtensions.ToSerialNumber.
    /// </summary>
    public enum RunningNumberType
    {
        Default,
        ByYearMonth,
        ByYear,
        ByMonth,
        ByDay,
        Purchase,
        Expense,
        WHT,
        Advance
    }

    public enum SendEmailStatus
    {
    }

    public enum SetUpWizardStatusEnum
    {
        NotConfigure
    }

    public enum StatementColumnCSVErrorType
    {
    }

    public enum StatementColumnCSVType
    {
    }

    public enum StatementImportStatus
    {
    }

    public enum SupplierInvoiceStatus
    {
    }

    public enum TaxPayments
    {
    }

    public enum TaxType
    {
    }

    public enum VatTypes
    {
        NonVatInclusive,
        VatInclusive,
        NonVat,
        ZeroVat
    }

    /// <summary>
    /// The application of a CompanyUserPermission row (part of its key); stored as its int value.
    /// </summary>
    public enum ApplicationId
    {
    }

    public enum VendorType
    {
        Contact,
        Vendor,
        Custom
    }

    /// <summary>
    /// Member names are LblWithholdingTax keys (DataExtensions.ToStatusList and TranslateStatus read the
    /// label by name).
    /// </summary>
    public enum WithholdingTaxStatus
    {
        Awaiting
    }
}

namespace Dallanix
{
    /// <summary>
    /// Kind of an uploaded file (Core.Util.FileUploadHelper.getMediaType); stored as its int value.
    /// </summary>
    public enum MediaTypes
    {
        Unknow,
        Image
    }
}
