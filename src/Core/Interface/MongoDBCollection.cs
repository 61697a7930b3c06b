namespace Core.Interface
{
    /// <summary>
    /// MongoDB collections; each member's name is the stored collection name (used through
    /// ToString()).
    /// </summary>
    public enum MongoDBCollection
    {
        Amphur,
        BankStatement,
        BookOfAccounts,
        CompanyLog,
        CompanysGlobalSetting,
        District,
        Document,
        GmailSettings,
        InformalDocument,
        PayrollQueue,
        ProductInventory,
        Province,
        TaxDocument,
        UserLog,
        UserSettingsCollection
    }
}
