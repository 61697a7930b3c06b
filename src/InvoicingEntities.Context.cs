/*
 * Defines the Entity Framework 6 context for the invoicing database. It exposes a DbSet per mapped
 * type, configures keys, relationships and column conventions in OnModelCreating, and adds three
 * helpers that call SQL Server routines. The connection comes from the "DBConnection" app setting,
 * and with proxies and lazy loading off, related data loads only when a query asks for it. The VAT
 * helper and the business-category helper depend on DbFunctionsConvention, which OnModelCreating
 * adds after registering BusinessCategoryView as a complex type. EF builds and caches the model
 * once per context type, so those declarations exist for every later instance.
 * GenerateDocumentSerial bypasses the model and runs its stored procedure as raw SQL.
 */
namespace Dallanix.Data
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Linq;
    using System.Data.Entity.ModelConfiguration.Conventions;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.Metadata.Edm;
    using System.Data.Entity.Core.Mapping;
    using System.Collections.ObjectModel;
    using System.Data.SqlClient;
    using System.Data.Entity.Core.Objects.DataClasses;
    using Core.Util;
    using Models;
    using Mongo;

    /// <summary>
    /// Each instance has its own change tracker and connection. Types configured only in
    /// OnModelCreating, such as CompanyProduct or ReceivableInvoice, have no DbSet here but are
    /// still mapped; they are reached through Set&lt;T&gt;() or navigation properties.
    /// </summary>
    public class InvoicingEntities : DbContext
    {
        /// <summary>
        /// The value of the "DBConnection" app setting goes to DbContext's string constructor,
        /// which accepts either a connection string or a "name=" reference to a configured one.
        /// With proxies off, entities come back as plain instances of the model classes, and
        /// changes are found by snapshot comparison. With lazy loading off, a navigation property
        /// stays null or empty unless the query used Include or the relation was loaded explicitly.
        /// </summary>
        public InvoicingEntities()
            : base(ConfigurationManager.GetAppSetting("DBConnection"))
        { 
    		// Entity Framework: Turn off Proxy Creation
    		this.Configuration.ProxyCreationEnabled = false;
    
    		// Entity Framework: Disable Lazy Loading
    		this.Configuration.LazyLoadingEnabled = false;
        }
    
        /// <summary>
        /// The entity type, not the property name, decides each table. Pluralizing is removed in
        /// OnModelCreating, so DbSet&lt;Role&gt; reads and writes a table named Role.
        /// </summary>
        public virtual DbSet<Role> Role { get; set; }
        public virtual DbSet<User> User { get; set; }
        public virtual DbSet<UserClaim> UserClaim { get; set; }
        public virtual DbSet<UserClaimVerification> UserClaimVerification { get; set; }
        public virtual DbSet<UserLogin> UserLogin { get; set; }
        public virtual DbSet<Invoice> Invoice { get; set; }
        public virtual DbSet<CashInvoice> CashInvoice { get; set; }
        public virtual DbSet<Company> Company { get; set; }
        public virtual DbSet<Culture> Culture { get; set; }
        public virtual DbSet<Quotation> Quotation { get; set; }
        public virtual DbSet<BillingNote> BillingNote { get; set; }
        public virtual DbSet<PurchaseOrder> PurchaseOrder { get; set; }
        public virtual DbSet<ProductInventory> ProductInventory { get; set; }
        public virtual DbSet<ProductList> ProductList { get; set; }
        public virtual DbSet<ProductListView> ProductListView { get; set; }
        public virtual DbSet<ProductCategory> ProductCategory { get; set; }
        public virtual DbSet<CompanyPreferences> CompanyPreferences { get; set; }
        public virtual DbSet<UserPreferences> UserPreferences { get; set; }
        public virtual DbSet<RefreshToken> RefreshToken { get; set; }
        public virtual DbSet<ExpenseCategory> ExpenseCategory { get; set; }
        public virtual DbSet<ExpenseList> ExpenseList { get; set; }
        public virtual DbSet<PackageList> PackageList { get; set; }
        public virtual DbSet<CompanyUser> CompanyUser { get; set; }
        public virtual DbSet<Gallery> Gallery { get; set; }
        public virtual DbSet<WithholdingTax> WithholdingTax { get; set; }
        public virtual DbSet<Coupon> Coupon { get; set; }
        public virtual DbSet<Media> Media { get; set; }
        public virtual DbSet<ProductInventoryReference> ProductInventoryReference { get; set; }
        public virtual DbSet<ProductUnit> ProductUnit { get; set; }
        public virtual DbSet<Purchase> Purchase { get; set; }
        public virtual DbSet<DocumentShare> DocumentShare { get; set; }
        /// <summary>
        /// The property is called StockOnHand, but the table follows the type,
        /// CompanyProductStockOnHand. Its key is the (CompanyId, ProductId) pair set in
        /// OnModelCreating, so a company holds one stock row per product.
        /// </summary>
        public virtual DbSet<CompanyProductStockOnHand> StockOnHand { get; set; }
        public virtual DbSet<ReferralConversion> ReferralConversion { get; set; }
        public virtual DbSet<ReferralProgram> ReferralProgram { get; set; }
        public virtual DbSet<Bank> Bank { get; set; }
        public virtual DbSet<BankAccount> BankAccount { get; set; }
        public virtual DbSet<CompanyTag> CompanyTag { get; set; }
        public virtual DbSet<ReconciledDocument> ReconciledDocument { get; set; }
        public virtual DbSet<DocumentReference> DocumentReference { get; set; }
        public virtual DbSet<OAuthClient> OAuthClient { get; set; }
        public virtual DbSet<CompanySubscription> CompanySubscription { get; set; }
        public virtual DbSet<CreditNote> CreditNote { get; set; }
        public virtual DbSet<DebitNote> DebitNote { get; set; }
        public virtual DbSet<Receipt> Receipt { get; set; }
        public virtual DbSet<ChartOfAccount> ChartOfAccount { get; set; }
        public virtual DbSet<ContactBankAccount> ContactBankAccount { get; set; }
        public virtual DbSet<Contact> Contact { get; set; }
        public virtual DbSet<ContactView> ContactView { get; set; }
        /// <summary>
        /// Join rows between companies and contacts, keyed by (CompanyId, ContactId). One contact
        /// can be linked to many companies, but each pair appears only once.
        /// </summary>
        public virtual DbSet<CompanyContacts> CompanyContact { get; set; }
        public virtual DbSet<ConversionBalance> ConversionBalance { get; set; }
        public virtual DbSet<JournalEntry> JournalEntry { get; set; }
        public virtual DbSet<PeriodSetting> PeriodSetting { get; set; }
        public virtual DbSet<FiscalYear> FiscalYear { get; set; }
        /// <summary>
        /// The table is named after the type, PayrollPayments, even though the property is
        /// singular.
        /// </summary>
        public virtual DbSet<PayrollPayments> PayrollPayment { get; set; }
        public virtual DbSet<DocumentSerialTicket> DocumentSerialTicket { get; set; }
        public virtual DbSet<Payroll> Payroll { get; set; }
        public virtual DbSet<PayrollDetail> PayrollDetail { get; set; }
        public virtual DbSet<Employee> Employee { get; set; }
        /// <summary>
        /// These report types get no configuration in this class, so they map by convention. Each
        /// maps to a table or view named after its type, and its key comes from EF's Id or
        /// type-name-plus-Id rule.
        /// </summary>
        public virtual DbSet<SaleReportView> SaleReportView { get; set; }
        public virtual DbSet<SaleCashReportView> SaleCashReportView { get; set; }
        public virtual DbSet<CashPaymentReportView> CashPaymentReportView { get; set; }
        public virtual DbSet<ExpenseReportView> ExpenseReportView { get; set; }
        public virtual DbSet<PurchaseTaxReportView> PurchaseTaxReportView { get; set; }
        public virtual DbSet<ReceivedPaymentReportView> ReceivedPaymentReportView { get; set; }
        public virtual DbSet<AccountReceivableReportView> AccountReceivableReportView { get; set; }
        public virtual DbSet<AccountPayableReportView> AccountPayableReportView { get; set; }
        public virtual DbSet<ResetTransaction> ResetTransaction { get; set; }
        public virtual DbSet<OutstandingPaymentsView> OutstandingPaymentsView { get; set; }
        public virtual DbSet<OutstandingInvoicesView> OutstandingInvoicesView { get; set; }
        public virtual DbSet<PayrollPreferences> PayrollPreferences { get; set; }
        public virtual DbSet<CompanyMigrations> CompanyMigrations { get; set; }
        public virtual DbSet<QuotationBillingNotePartialPayment> QuotationBillingNotePartialPayment { get; set; }
        public virtual DbSet<QuotationInvoicePartialPayment> QuotationInvoicePartialPayment { get; set; }
        public virtual DbSet<Department> Department { get; set; }
        public virtual DbSet<CompanyUserPermission> CompanyUserPermission { get; set; }
        public virtual DbSet<SupplierInvoice> SupplierInvoice { get; set; }
        public virtual DbSet<PurchaseTaxDocumentView> PurchaseTaxDocumentView { get; set; }
        public virtual DbSet<BatchTaxFiling> BatchTaxFiling { get; set; }
        public virtual DbSet<AutoKeyHistory> AutoKeyHistory { get; set; }
        public virtual DbSet<AutoKeyHistoryGallery> AutoKeyHistoryGallery { get; set; }
        public virtual DbSet<FixedAsset> FixedAsset { get; set; }
        public virtual DbSet<Depreciation> Depreciation { get; set; }
        public virtual DbSet<DepreciationDetail> DepreciationDetail { get; set; }
        public virtual DbSet<DepreciationDetailHistory> DepreciationDetailHistory { get; set; }
        public virtual DbSet<PettyCash> PettyCash { get; set; }
        public virtual DbSet<Cheque> Cheque { get; set; }
        public virtual DbSet<CreditCard> CreditCard { get; set; }
        public virtual DbSet<OtherChannels> OtherChannels { get; set; }
        public virtual DbSet<BankTransfer> BankTransfer { get; set; }


        /// <summary>
        /// Because the method is marked DbFunction, a call inside a LINQ to Entities query is not
        /// executed here; EF writes dbo.udf_GetVatValue into the generated SQL instead. Called
        /// directly, the body runs a one-row Entity SQL query against the store function that
        /// DbFunctionsConvention declares. Without that declaration in the model, the name does not
        /// resolve.
        /// </summary>
        [DbFunction("dbo", "udf_GetVatValue")]
        public Nullable<float> DbGetVatValue(decimal decimalValue, bool bitIsVatInclusive, int intVatRate)
        {
    		// Each ObjectParameter name must equal an @name in the Entity SQL text below, without
    		// the @. The values are sent as typed parameters, not inlined into the text.
    		var decimalValueParameter = new ObjectParameter("decimalValue", decimalValue);
            var bitIsVatInclusiveParameter = new ObjectParameter("bitIsVatInclusive", bitIsVatInclusive);
            var intVatRateParameter = new ObjectParameter("intVatRate", intVatRate);

            // NoTracking fits because the result is a scalar with nothing to track. FirstOrDefault
            // gives null if the query yields no row, which the nullable float return type allows.
            // The store function's return type was declared as Single, so the value arrives as a
            // float, not a decimal.
            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<Nullable<float>>("dbo.udf_GetVatValue(@decimalValue, @bitIsVatInclusive, @intVatRate)", decimalValueParameter, bitIsVatInclusiveParameter, intVatRateParameter).Execute(MergeOption.NoTracking).FirstOrDefault();
        }
    
    
        /// <summary>
        /// Executes immediately and returns the RunningNumber column of the first row the procedure
        /// returns. If no row comes back, FirstOrDefault yields null and reading RunningNumber
        /// throws a NullReferenceException.
        /// </summary>
        [DbFunction("dbo", "GenerateDocumentSerial")]
        public int GenerateDocumentSerial(long companyId, DocumentTypes documentType, RunningNumberType runningNumberType, Nullable<global::System.DateTime> documentDate = default(Nullable<global::System.DateTime>), Nullable<int> runningNumber = default(Nullable<int>), bool isDelete = false)
        {
            // A capacity of 6 matches the most parameters the method can send: three fixed, two
            // optional and @isDelete.
            SqlParameter[] parms = null;
            List<SqlParameter> prmList = new List<SqlParameter>(6);

            prmList.Add(new SqlParameter("@companyId", companyId));
            // The enums are sent as their int values, so the procedure receives plain integers.
            // Renumbering DocumentTypes or RunningNumberType changes what it is given.
            prmList.Add(new SqlParameter("@documentType", (int)documentType));
            prmList.Add(new SqlParameter("@runningNumberType", (int)runningNumberType));
            
            // The optional parameters are added only when they have a value. When one is left out,
            // its placeholder is also dropped from the command text below, so the procedure's own
            // default applies; a left-out date before a runningNumber is sent as NULL, keeping the
            // arguments in the procedure's order.
            if(documentDate != null) { prmList.Add(new SqlParameter("@documentDate", documentDate.Value)); }
            if(runningNumber != null) { prmList.Add(new SqlParameter("@runningNumber", runningNumber.Value)); }

            // @isDelete is always bound. In the command text it comes fourth, before the optional
            // date and number, so it fills the procedure's fourth positional argument.
            prmList.Add(new SqlParameter("@isDelete", isDelete));

            // SqlParameter binding is by name, so the order of this list need not match the
            // command text. Only the text decides which positional argument each value fills.
            parms = prmList.ToArray();
            // Example: with documentDate null and runningNumber 7, the text ends
            // "@runningNumberType, @isDelete, NULL, @runningNumber" and @runningNumber is bound to
            // 7. With a date and no number, it ends "@isDelete, @documentDate". With neither, it
            // stops at @isDelete.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteStoreQuery<RunningNumberModel>(
                "dbo.GenerateDocumentSerial " +
                " @companyId, @documentType, @runningNumberType, @isDelete" +
                ((documentDate != null) ? ", @documentDate" : (runningNumber != null) ? ", NULL" : "") +
                ((runningNumber != null) ? ", @runningNumber" : ""), parms).FirstOrDefault().RunningNumber;
        }

        /// <summary>
        /// Result shape for ExecuteStoreQuery. The procedure's column named RunningNumber is
        /// matched to this property by name.
        /// </summary>
        public class RunningNumberModel
        {
            public int RunningNumber { get; set; }
        }

        /// <summary>
        /// Returns a query, not results: nothing runs until it is enumerated, and further Where,
        /// Select or Join calls fold into the same SQL statement around the table function. The
        /// rows are BusinessCategoryView complex-type instances, so the context does not track them
        /// and they cannot be saved through it.
        /// </summary>
        [DbFunction("dbo", "ufnGetBusinessCategoryView_V2")]
        public virtual IQueryable<Dallanix.Data.Models.BusinessCategoryView> GetBusinessCategoryView(long companyId)
        {
            // The value is a long, matching the Int64 parameter that DbFunctionsConvention
            // declares for the import. The store side maps that parameter to the provider's 64-bit
            // integer type.
            var companyIdParameter = new ObjectParameter("CompanyId", companyId);

            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<Dallanix.Data.Models.BusinessCategoryView>("dbo.ufnGetBusinessCategoryView_V2(@CompanyId)", companyIdParameter);
        }

        /// <summary>
        /// Declares the two SQL functions where the Entity SQL above looks for them, under "dbo":
        /// dbo.udf_GetVatValue as a store function, and dbo.ufnGetBusinessCategoryView_V2 as a
        /// function import of the model's container (so named "dbo") that maps the store function's
        /// rows to BusinessCategoryView. As built-in functions named "dbo.Name", every provider's
        /// SQL calls them as dbo.Name(...).
        /// </summary>
        private class DbFunctionsConvention : IStoreModelConvention<EntityContainer>
        {
            /// <summary>
            /// Runs once during model building, after Code First has produced the conceptual model,
            /// store model and mapping, so it can read the complex type and the provider manifest
            /// from model. The lambdas shorten the metadata calls: store converts a conceptual
            /// primitive type to the provider's matching type, and function builds a store function
            /// in namespace "dbo".
            /// </summary>
            public void Apply(EntityContainer item, DbModel model)
            {
                // Example: for SQL Server, Int64 becomes bigint and Boolean becomes bit.
                // Store-space functions need these provider types, while the conceptual function
                // import further down uses the plain EDM types.
                Func<EdmType, EdmType> store = t => model.ProviderManifest.GetStoreType(TypeUsage.CreateDefaultTypeUsage(t)).EdmType;
                Func<PrimitiveTypeKind, EdmType> type = k => PrimitiveType.GetEdmPrimitiveType(k);
                Func<string, EdmType, FunctionParameter> parameter = (name, t) => FunctionParameter.Create(name, t, ParameterMode.In);
                // IsComposable lets the function appear inside a larger query, which LINQ
                // translation and Entity SQL composition require. The trailing null means no extra
                // metadata properties.
                Func<string, EdmType, FunctionParameter[], EdmFunction> function = (name, returnType, parameters) => EdmFunction.Create(name, "dbo", DataSpace.SSpace, new EdmFunctionPayload
                {
                    StoreFunctionName = "dbo." + name, IsBuiltIn = true, IsComposable = true, Parameters = parameters,
                    ReturnParameters = new[] { FunctionParameter.Create("ReturnValue", returnType, ParameterMode.ReturnValue) }
                }, null);
                // Declares udf_GetVatValue with a decimal, a boolean and an int parameter,
                // returning a single-precision value. A LINQ call to DbGetVatValue maps its
                // arguments onto these parameters in order, so their order and types must stay
                // aligned with that method.
                model.StoreModel.AddItem(function("udf_GetVatValue", store(type(PrimitiveTypeKind.Single)), new[] { parameter("decimalValue", store(type(PrimitiveTypeKind.Decimal))),
                    parameter("bitIsVatInclusive", store(type(PrimitiveTypeKind.Boolean))), parameter("intVatRate", store(type(PrimitiveTypeKind.Int32))) }));

                // Single throws if the conceptual model has no complex type of this name, or more
                // than one. OnModelCreating registers BusinessCategoryView with ComplexType for
                // that reason.
                var view = model.ConceptualModel.ComplexTypes.Single(t => t.Name == "BusinessCategoryView");
                // The table function's row type is built from the view's own properties: one
                // column per property, under the same name, typed with the store type of the
                // property's primitive or enum underlying type. Example: a long property would
                // become a bigint column of the same name.
                var rows = RowType.Create(view.Properties.Select(p => EdmProperty.Create(p.Name, TypeUsage.CreateDefaultTypeUsage(store(p.UnderlyingPrimitiveType)))), null);
                // Returning a collection of those rows makes this a table-valued function. Its
                // single parameter, CompanyId, takes the 64-bit store type.
                var tvf = function("ufnGetBusinessCategoryView_V2", rows.GetCollectionType(), new[] { parameter("CompanyId", store(type(PrimitiveTypeKind.Int64))) });
                model.StoreModel.AddItem(tvf);
                // This renames the conceptual container for the whole model, not just for the
                // import. Any Entity SQL that names the container must therefore use dbo.
                model.ConceptualModel.Container.Name = "dbo";
                // The import lives in the conceptual space. Its parameter therefore uses the plain
                // EDM Int64 rather than a store type, and it returns a collection of the complex
                // type itself rather than the row type.
                var import = EdmFunction.Create(tvf.Name, "dbo", DataSpace.CSpace, new EdmFunctionPayload
                {
                    IsFunctionImport = true, IsComposable = true, Parameters = new[] { parameter("CompanyId", type(PrimitiveTypeKind.Int64)) },
                    ReturnParameters = new[] { FunctionParameter.Create("ReturnValue", view.GetCollectionType(), ParameterMode.ReturnValue) }
                }, null);
                model.ConceptualModel.Container.AddFunctionImport(import);
                // Maps each BusinessCategoryView property to the store column of the same name.
                // The row type above was built from the same property list, so every property
                // finds its column. A property added to the class must also be a column the SQL
                // function returns, or the query fails when it runs.
                var result = new FunctionImportResultMapping();
                result.AddTypeMapping(new FunctionImportComplexTypeMapping(view, new Collection<FunctionImportReturnTypePropertyMapping>(
                    view.Properties.Select(p => (FunctionImportReturnTypePropertyMapping)new FunctionImportReturnTypeScalarPropertyMapping(p.Name, p.Name)).ToList())));
                // Binds the conceptual import to the store function, so a call to the import
                // composes into SQL that selects from the table function.
                model.ConceptualToStoreMapping.AddFunctionImportMapping(new FunctionImportMappingComposable(import, tvf, result, model.ConceptualToStoreMapping));
            }
        }

        /// <summary>
        /// Runs when the model is first built for this context type; the result is cached for the
        /// life of the application domain. The collation convention copies a DBCollationAttribute's
        /// Name into a column annotation named COLLATE. Annotations take effect only through code
        /// that reads them, such as a migrations SQL generator.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            //Handle Collate in Entity Framework
            modelBuilder.Conventions.Add(
                new AttributeToColumnAnnotationConvention<DBCollationAttribute, string>(
                    "COLLATE", (property, attributes) => attributes.Single().Name));

            // With pluralizing removed, each table takes the entity type's own name: Invoice
            // rather than Invoices.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
            //Remove FK cascade on delete
            modelBuilder.Conventions.Remove<ManyToManyCascadeDeleteConvention>();
            // With both cascade conventions removed, required relationships get no ON DELETE
            // CASCADE. Deleting a Company that still has documents, contact links or users is
            // refused by the foreign key instead of removing those rows, so dependents must be
            // deleted first.
            modelBuilder.Conventions.Remove<OneToManyCascadeDeleteConvention>();
            //Set Decimal Precision and Scale
            modelBuilder.Conventions.Remove<DecimalPropertyConvention>();
            // Replaces EF's default decimal(18,2) with decimal(23,8) for every decimal property,
            // giving 15 digits before the point and 8 after. Example: 123456789012345.12345678
            // fits; a value with 16 integer digits does not.
            modelBuilder.Conventions.Add(new DecimalPropertyConvention(23, 8));
            //Handle DefaultValue in Entity Framework
            modelBuilder.Conventions.Add(new AttributeToColumnAnnotationConvention<DefaultValueAttribute, string>(
               "SqlDefaultValue", (p, attributes) => attributes.SingleOrDefault().Value.ToString()));

            // The DefaultValue convention just above stores a DefaultValueAttribute's value as
            // text in a SqlDefaultValue annotation; an attribute whose Value is null makes
            // ToString throw while the model is built. The two configuration classes registered
            // here supply the mapping for ContactView and ProductListView.
            modelBuilder.Configurations.Add(new ContactViewConfiguration());
            modelBuilder.Configurations.Add(new ProductListViewConfiguration());

            // The database does not generate ReferralProgram keys. Code must set Id before
            // inserting, and an Id already in use violates the primary key.
            modelBuilder.Entity<ReferralProgram>().Property(c => c.Id)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            modelBuilder.Entity<JournalEntry>().HasKey(c => c.Id);
            modelBuilder.Entity<DocumentReference>().HasKey(c => c.Id);
            modelBuilder.Entity<PayrollPayments>().HasKey(c => c.Id);
            
            modelBuilder.Entity<ProductList>().HasKey(c => c.Id);
            // Every ProductList link here is optional, so CategoryId, MainUnitId, SubUnitId and
            // GalleryId may be null. A product can exist without a category, units or a gallery.
            modelBuilder.Entity<ProductList>().HasOptional(s => s.ProductCategory).WithMany(s => s.ProductList).HasForeignKey(c => c.CategoryId);
            // Two links go to ProductUnit, one per unit role. Naming a separate inverse collection
            // for each, ProductListMainUnit and ProductListSubUnit, keeps them as two distinct
            // relationships, each with its own foreign key.
            modelBuilder.Entity<ProductList>().HasOptional(s => s.ProductMainUnit).WithMany(s => s.ProductListMainUnit).HasForeignKey(c => c.MainUnitId);
            modelBuilder.Entity<ProductList>().HasOptional(s => s.ProductSubUnit).WithMany(s => s.ProductListSubUnit).HasForeignKey(c => c.SubUnitId);
            modelBuilder.Entity<ProductList>().HasOptional(s => s.Gallery).WithMany(s => s.ProductList).HasForeignKey(c => c.GalleryId);

            // A reference row ties two ProductInventory rows, one on the in side and one on the
            // out side. Both links are required, so each side must point at an existing inventory
            // row. The foreign key properties share their names with the inverse collections: an
            // inventory's InReference collection lists the references whose InReference key holds
            // its id, and OutReference works the same way.
            modelBuilder.Entity<ProductInventoryReference>()
                .HasRequired(s => s.ProductInventoryIn)
                .WithMany(s => s.InReference)
                .HasForeignKey(c => c.InReference);
            modelBuilder.Entity<ProductInventoryReference>()
                .HasRequired(s => s.ProductInventoryOut)
                .WithMany(s => s.OutReference)
                .HasForeignKey(c => c.OutReference);

            // UserId is UserPreferences' key, and the one-to-one below also makes it the foreign
            // key to User. There is therefore at most one preferences row per user, and its key
            // equals that user's key.
            modelBuilder.Entity<UserPreferences>().HasKey(c => c.UserId);

            //Handle User
            modelBuilder.Entity<User>().HasMany(s => s.UserClaim).WithRequired(s => s.User).HasForeignKey(c => c.UserId);
            modelBuilder.Entity<User>().HasMany(s => s.UserClaimVerification).WithRequired(s => s.User).HasForeignKey(c => c.UserId);
            // User is the principal of this one-to-one and UserPreferences the dependent. A
            // preferences row can only be saved for a user that exists.
            modelBuilder.Entity<User>().HasRequired(c => c.UserPreferences).WithRequiredPrincipal(c => c.User);

            //Handle CompanyPreference
            modelBuilder.Entity<CompanyPreferences>().HasKey(c => c.CompanyId);
            // CompanyPreferences shares its key with Company through the one-to-one further down.
            // These annotations, under the name DefaultValue, carry the plain int values 1 for
            // PrintColor and 0 for PrintOneInvoice.
            modelBuilder.Entity<CompanyPreferences>().Property(c => c.PrintColor).HasColumnAnnotation("DefaultValue", 1);
            modelBuilder.Entity<CompanyPreferences>().Property(c => c.PrintOneInvoice).HasColumnAnnotation("DefaultValue", 0);

            //Handle Company
            modelBuilder.Entity<Company>().HasRequired(c => c.CompanyPreferences).WithRequiredPrincipal(c => c.Company);
            // Each listed document type gets a required CompanyId, so it cannot be saved without
            // an existing company. Several of these relationships are configured again from the
            // document side further down, with the same navigation pair; both configurations
            // describe one relationship and must stay in agreement.
            modelBuilder.Entity<Company>().HasMany(c => c.Quotation).WithRequired(c => c.Company).HasForeignKey(c => c.CompanyId);
            modelBuilder.Entity<Company>().HasMany(c => c.BillingNote).WithRequired(c => c.Company).HasForeignKey(c => c.CompanyId);
            modelBuilder.Entity<Company>().HasMany(c => c.Invoice).WithRequired(c => c.Company).HasForeignKey(c => c.CompanyId);
            modelBuilder.Entity<Company>().HasMany(c => c.Receipt).WithRequired(c => c.Company).HasForeignKey(c => c.CompanyId);
            modelBuilder.Entity<Company>().HasMany(c => c.PurchaseOrder).WithRequired(c => c.Company).HasForeignKey(c => c.CompanyId);
            modelBuilder.Entity<Company>().HasMany(c => c.Purchase).WithRequired(c => c.Company).HasForeignKey(c => c.CompanyId);
            modelBuilder.Entity<Company>().HasMany(c => c.DebitNote).WithRequired(c => c.Company).HasForeignKey(c => c.CompanyId);
            modelBuilder.Entity<Company>().HasMany(c => c.CreditNote).WithRequired(c => c.Company).HasForeignKey(c => c.CompanyId);
            modelBuilder.Entity<Company>().HasMany(c => c.WithholdingTax).WithRequired(c => c.Company).HasForeignKey(c => c.CompanyId);
            modelBuilder.Entity<Company>().HasMany(c => c.ExpenseList).WithRequired(c => c.Company).HasForeignKey(c => c.CompanyId);
            modelBuilder.Entity<Company>().HasMany(c => c.CompanySubscription).WithRequired(c => c.Company).HasForeignKey(c => c.CompanyId);
            modelBuilder.Entity<Company>().HasMany(c => c.DocumentReference).WithRequired(c => c.Company).HasForeignKey(c => c.CompanyId);
            modelBuilder.Entity<Company>().HasMany(c => c.Media).WithRequired(c => c.Company).HasForeignKey(c => c.CompanyId);
            modelBuilder.Entity<Company>().HasMany(c => c.ProductInventory).WithRequired(c => c.Company).HasForeignKey(c => c.CompanyId);
            modelBuilder.Entity<Company>().HasMany(c => c.CompanyTag).WithRequired(c => c.Company).HasForeignKey(c => c.CompanyId);
            modelBuilder.Entity<Company>().HasMany(c => c.BankAccount).WithRequired(c => c.Company).HasForeignKey(c => c.CompanyId);
            modelBuilder.Entity<Company>().HasMany(c => c.ReconciledDocument).WithRequired(c => c.Company).HasForeignKey(c => c.CompanyId);

            // PayrollPreferences follows the same shared-key one-to-one as CompanyPreferences:
            // CompanyId is both its key and its foreign key to Company.
            modelBuilder.Entity<PayrollPreferences>().HasKey(c => c.CompanyId);
            modelBuilder.Entity<Company>()
                .HasRequired(c => c.PayrollPreferences)
                .WithRequiredPrincipal(c => c.Company);

            // With the composite key (CompanyId, ContactId), a contact is linked to a given
            // company at most once. A second link for the same pair fails on the primary key.
            modelBuilder.Entity<CompanyContacts>().HasKey(c => new { c.CompanyId, c.ContactId });
            modelBuilder.Entity<CompanyContacts>()
               .HasRequired(c => c.Company)
               .WithMany(c => c.CompanyContact)
               .HasForeignKey(c => c.CompanyId);
            modelBuilder.Entity<CompanyContacts>()
               .HasRequired(c => c.Contact)
               .WithMany(c => c.CompanyContact)
               .HasForeignKey(c => c.ContactId);

            // CompanyProduct has no DbSet, but configuring it with Entity adds it to the model.
            // Its key allows one row per company and product.
            modelBuilder.Entity<CompanyProduct>().HasKey(c => new { c.CompanyId, c.ProductId });
            modelBuilder.Entity<CompanyProduct>()
                .HasRequired(c => c.Company)
                .WithMany(c => c.CompanyProduct)
                .HasForeignKey(c => c.CompanyId);
            modelBuilder.Entity<CompanyProduct>()
                .HasRequired(c => c.ProductList)
                .WithMany(c => c.CompanyProduct)
                .HasForeignKey(c => c.ProductId);

            // The same company join pattern applies to product units, again without a DbSet.
            modelBuilder.Entity<CompanyProductUnit>().HasKey(c => new { c.CompanyId, c.ProductUnitId });
            modelBuilder.Entity<CompanyProductUnit>()
                .HasRequired(c => c.Company)
                .WithMany(c => c.CompanyProductUnit)
                .HasForeignKey(c => c.CompanyId);
            modelBuilder.Entity<CompanyProductUnit>()
                .HasRequired(c => c.ProductUnit)
                .WithMany(c => c.CompanyProductUnit)
                .HasForeignKey(c => c.ProductUnitId);

            modelBuilder.Entity<CompanyProductCategory>().HasKey(c => new { c.CompanyId, c.ProductCategoryId });
            modelBuilder.Entity<CompanyProductCategory>()
                .HasRequired(c => c.Company)
                .WithMany(c => c.CompanyProductCategory)
                .HasForeignKey(c => c.CompanyId);
            modelBuilder.Entity<CompanyProductCategory>()
                .HasRequired(c => c.ProductCategory)
                .WithMany(c => c.CompanyProductCategory)
                .HasForeignKey(c => c.ProductCategoryId);

            modelBuilder.Entity<CompanyProductStockOnHand>().HasKey(c => new { c.CompanyId, c.ProductId });
            modelBuilder.Entity<CompanyProductStockOnHand>()
                .HasRequired(c => c.Company)
                .WithMany(c => c.CompanyProductStockOnHand)
                .HasForeignKey(c => c.CompanyId);
            modelBuilder.Entity<CompanyProductStockOnHand>()
                .HasRequired(c => c.ProductList)
                .WithMany(c => c.CompanyProductStockOnHand)
                .HasForeignKey(c => c.ProductId);

            // There is one CompanyUser row per company and user, carrying that user's role and
            // package within the company. RoleId and PackageId are required, so a membership
            // cannot exist without both.
            modelBuilder.Entity<CompanyUser>().HasKey(c => new { c.CompanyId, c.UserId });
            modelBuilder.Entity<CompanyUser>()
                .HasRequired(c => c.Company)
                .WithMany(c => c.CompanyUser)
                .HasForeignKey(c => c.CompanyId);
            modelBuilder.Entity<CompanyUser>()
                .HasRequired(c => c.User)
                .WithMany(c => c.CompanyUser)
                .HasForeignKey(c => c.UserId);
            modelBuilder.Entity<CompanyUser>()
                .HasRequired(c => c.Role)
                .WithMany(c => c.CompanyUser)
                .HasForeignKey(c => c.RoleId);
            modelBuilder.Entity<CompanyUser>()
                .HasRequired(c => c.PackageList)
                .WithMany(c => c.CompanyUser)
                .HasForeignKey(c => c.PackageId);

            // Expense categories are linked to companies with one row per pair, in the same
            // pattern as the product joins.
            modelBuilder.Entity<CompanyExpenseCategory>().HasKey(c => new { c.CompanyId, c.ExpenseCategoryId });
            modelBuilder.Entity<CompanyExpenseCategory>()
                .HasRequired(c => c.Company)
                .WithMany(c => c.CompanyExpenseCategory)
                .HasForeignKey(c => c.CompanyId);
            modelBuilder.Entity<CompanyExpenseCategory>()
                .HasRequired(c => c.ExpenseCategory)
                .WithMany(c => c.CompanyExpenseCategory)
                .HasForeignKey(c => c.ExpenseCategoryId);

            //Handle Contact
            modelBuilder.Entity<Contact>().HasMany(s => s.Quotation).WithRequired(c => c.Contact).HasForeignKey(c => c.ContactId);
            // Each sales and purchase document type listed with Contact requires a ContactId that
            // points to an existing contact.
            modelBuilder.Entity<Contact>().HasMany(s => s.BillingNote).WithRequired(c => c.Contact).HasForeignKey(c => c.ContactId);
            modelBuilder.Entity<Contact>().HasMany(s => s.Invoice).WithRequired(c => c.Contact).HasForeignKey(c => c.ContactId);
            modelBuilder.Entity<Contact>().HasMany(s => s.Receipt).WithRequired(c => c.Contact).HasForeignKey(c => c.ContactId);
            modelBuilder.Entity<Contact>().HasMany(s => s.PurchaseOrder).WithRequired(c => c.Contact).HasForeignKey(c => c.ContactId);
            modelBuilder.Entity<Contact>().HasMany(s => s.Purchase).WithRequired(c => c.Contact).HasForeignKey(c => c.ContactId);
            modelBuilder.Entity<Contact>().HasMany(s => s.DebitNote).WithRequired(c => c.Contact).HasForeignKey(c => c.ContactId);
            modelBuilder.Entity<Contact>().HasMany(s => s.CreditNote).WithRequired(c => c.Contact).HasForeignKey(c => c.ContactId);
            modelBuilder.Entity<Contact>().HasMany(s => s.WithholdingTax).WithRequired(c => c.Contact).HasForeignKey(c => c.ContactId);
            // Expenses differ: NullableContactId may be null, so an expense can be recorded
            // without a contact. The ExpenseList-side configuration further down uses the same
            // key.
            modelBuilder.Entity<Contact>().HasMany(s => s.ExpenseList).WithOptional(c => c.Contact).HasForeignKey(c => c.NullableContactId);

            modelBuilder.Entity<Quotation>().HasRequired(s => s.Company).WithMany(s => s.Quotation).HasForeignKey(c => c.CompanyId);
            modelBuilder.Entity<Quotation>().HasRequired(s => s.Contact).WithMany(s => s.Quotation).HasForeignKey(c => c.ContactId);
            // Each person link gets its own foreign key and its own inverse collection, so links
            // that may share a principal type stay separate relationships. Only the creator is
            // required; ApprovedByClientId, ApprovedBy and SalesId may stay null.
            modelBuilder.Entity<Quotation>().HasRequired(s => s.CreatedByUser).WithMany(s => s.QuotationCreatedByUser).HasForeignKey(c => c.CreatedBy);
            modelBuilder.Entity<Quotation>().HasOptional(s => s.ApprovedByClient).WithMany(s => s.QuotationApprovedByClient).HasForeignKey(c => c.ApprovedByClientId);
            modelBuilder.Entity<Quotation>().HasOptional(s => s.ApprovedByUser).WithMany(s => s.QuotationApprovedByUser).HasForeignKey(c => c.ApprovedBy);
            modelBuilder.Entity<Quotation>().HasOptional(s => s.Sales).WithMany(s => s.QuotationSales).HasForeignKey(c => c.SalesId);
            modelBuilder.Entity<Quotation>().HasOptional(s => s.Gallery).WithMany(s => s.Quotation).HasForeignKey(c => c.GalleryId);
            // These properties are left out of the model. They get no column, EF neither loads nor
            // saves them, and they hold only what code assigns after a query.
            modelBuilder.Entity<Quotation>().Ignore(s => s.DocumentReferences);
            modelBuilder.Entity<Quotation>().Ignore(s => s.ReferencedByMe);
            modelBuilder.Entity<Quotation>().Ignore(s => s.ReferencedToMe);
            modelBuilder.Entity<Quotation>().Ignore(s => s.RefDocuments);

            // BillingNote also leaves out its two status properties. Most document types below
            // exclude the same six properties.
            modelBuilder.Entity<BillingNote>().Ignore(s => s.RefDocumentStatus);
            modelBuilder.Entity<BillingNote>().Ignore(s => s.RefDocumentStatusString);

            modelBuilder.Entity<BillingNote>().HasRequired(s => s.Company).WithMany(s => s.BillingNote).HasForeignKey(c => c.CompanyId);
            modelBuilder.Entity<BillingNote>().HasRequired(s => s.Contact).WithMany(s => s.BillingNote).HasForeignKey(c => c.ContactId);
            modelBuilder.Entity<BillingNote>().HasRequired(s => s.CreatedByUser).WithMany(s => s.BillingNoteCreatedByUser).HasForeignKey(c => c.CreatedBy);
            modelBuilder.Entity<BillingNote>().HasOptional(s => s.ApprovedByClient).WithMany(s => s.BillingNoteApprovedByClient).HasForeignKey(c => c.ApprovedByClientId);
            modelBuilder.Entity<BillingNote>().HasOptional(s => s.ApprovedByUser).WithMany(s => s.BillingNoteApprovedByUser).HasForeignKey(c => c.ApprovedBy);
            modelBuilder.Entity<BillingNote>().HasOptional(s => s.Sales).WithMany(s => s.BillingNoteSales).HasForeignKey(c => c.SalesId);
            modelBuilder.Entity<BillingNote>().HasOptional(s => s.Gallery).WithMany(s => s.BillingNote).HasForeignKey(c => c.GalleryId);
            modelBuilder.Entity<BillingNote>().Ignore(s => s.DocumentReferences);
            modelBuilder.Entity<BillingNote>().Ignore(s => s.ReferencedByMe);
            modelBuilder.Entity<BillingNote>().Ignore(s => s.ReferencedToMe);
            modelBuilder.Entity<BillingNote>().Ignore(s => s.RefDocuments);

            // ReceivableInvoice has no DbSet on this context but is mapped through this
            // configuration. It has the same required company, contact and creator links as
            // Invoice, plus the same optional approval, sales and gallery links.
            modelBuilder.Entity<ReceivableInvoice>().HasRequired(s => s.Company).WithMany(s => s.ReceivableInvoice).HasForeignKey(c => c.CompanyId);
            modelBuilder.Entity<ReceivableInvoice>().HasRequired(s => s.Contact).WithMany(s => s.ReceivableInvoice).HasForeignKey(c => c.ContactId);
            modelBuilder.Entity<ReceivableInvoice>().HasRequired(s => s.CreatedByUser).WithMany(s => s.ReceivableInvoiceCreatedByUser).HasForeignKey(c => c.CreatedBy);
            modelBuilder.Entity<ReceivableInvoice>().HasOptional(s => s.ApprovedByClient).WithMany(s => s.ReceivableInvoiceApprovedByClient).HasForeignKey(c => c.ApprovedByClientId);
            modelBuilder.Entity<ReceivableInvoice>().HasOptional(s => s.ApprovedByUser).WithMany(s => s.ReceivableInvoiceApprovedByUser).HasForeignKey(c => c.ApprovedBy);
            modelBuilder.Entity<ReceivableInvoice>().HasOptional(s => s.Sales).WithMany(s => s.ReceivableInvoiceSales).HasForeignKey(c => c.SalesId);
            modelBuilder.Entity<ReceivableInvoice>().HasOptional(s => s.Gallery).WithMany(s => s.ReceivableInvoice).HasForeignKey(c => c.GalleryId);

            modelBuilder.Entity<Invoice>().Ignore(s => s.DocumentReferences);
            modelBuilder.Entity<Invoice>().Ignore(s => s.ReferencedByMe);
            modelBuilder.Entity<Invoice>().Ignore(s => s.ReferencedToMe);
            modelBuilder.Entity<Invoice>().Ignore(s => s.RefDocuments);
            modelBuilder.Entity<Invoice>().Ignore(s => s.RefDocumentStatus);
            modelBuilder.Entity<Invoice>().Ignore(s => s.RefDocumentStatusString);

            // The annotation value here is the enum member itself, PartialPaymentMethod.Cash, not
            // a number or a string.
            modelBuilder.Entity<Invoice>().Property(c => c.PartialPaymentMethod).HasColumnAnnotation("DefaultValue", PartialPaymentMethod.Cash);

            modelBuilder.Entity<CashInvoice>().Ignore(s => s.DocumentReferences);
            modelBuilder.Entity<CashInvoice>().Ignore(s => s.ReferencedByMe);
            modelBuilder.Entity<CashInvoice>().Ignore(s => s.ReferencedToMe);
            modelBuilder.Entity<CashInvoice>().Ignore(s => s.RefDocuments);
            modelBuilder.Entity<CashInvoice>().Ignore(s => s.RefDocumentStatus);
            modelBuilder.Entity<CashInvoice>().Ignore(s => s.RefDocumentStatusString);

            modelBuilder.Entity<Receipt>().Ignore(s => s.DocumentReferences);
            modelBuilder.Entity<Receipt>().Ignore(s => s.ReferencedByMe);
            modelBuilder.Entity<Receipt>().Ignore(s => s.ReferencedToMe);
            modelBuilder.Entity<Receipt>().Ignore(s => s.RefDocuments);
            modelBuilder.Entity<Receipt>().Ignore(s => s.RefDocumentStatus);
            modelBuilder.Entity<Receipt>().Ignore(s => s.RefDocumentStatusString);

            modelBuilder.Entity<PurchaseOrder>().Ignore(s => s.DocumentReferences);
            modelBuilder.Entity<PurchaseOrder>().Ignore(s => s.ReferencedByMe);
            modelBuilder.Entity<PurchaseOrder>().Ignore(s => s.ReferencedToMe);
            modelBuilder.Entity<PurchaseOrder>().Ignore(s => s.RefDocuments);
            modelBuilder.Entity<PurchaseOrder>().Ignore(s => s.RefDocumentStatus);
            modelBuilder.Entity<PurchaseOrder>().Ignore(s => s.RefDocumentStatusString);

            modelBuilder.Entity<Purchase>().Ignore(s => s.DocumentReferences);
            modelBuilder.Entity<Purchase>().Ignore(s => s.ReferencedByMe);
            modelBuilder.Entity<Purchase>().Ignore(s => s.ReferencedToMe);
            modelBuilder.Entity<Purchase>().Ignore(s => s.RefDocuments);
            modelBuilder.Entity<Purchase>().Ignore(s => s.RefDocumentStatus);
            modelBuilder.Entity<Purchase>().Ignore(s => s.RefDocumentStatusString);

            modelBuilder.Entity<CreditNote>().Ignore(s => s.RefDocumentStatus);
            modelBuilder.Entity<CreditNote>().Ignore(s => s.RefDocumentStatusString);
            modelBuilder.Entity<CreditNote>().Ignore(s => s.DocumentReferences);
            modelBuilder.Entity<CreditNote>().Ignore(s => s.ReferencedByMe);
            modelBuilder.Entity<CreditNote>().Ignore(s => s.ReferencedToMe);
            modelBuilder.Entity<CreditNote>().Ignore(s => s.RefDocuments);

            modelBuilder.Entity<DebitNote>().Ignore(s => s.RefDocumentStatus);
            modelBuilder.Entity<DebitNote>().Ignore(s => s.RefDocumentStatusString);
            modelBuilder.Entity<DebitNote>().Ignore(s => s.DocumentReferences);
            modelBuilder.Entity<DebitNote>().Ignore(s => s.ReferencedByMe);
            modelBuilder.Entity<DebitNote>().Ignore(s => s.ReferencedToMe);
            modelBuilder.Entity<DebitNote>().Ignore(s => s.RefDocuments);

            modelBuilder.Entity<WithholdingTax>().Ignore(s => s.DocumentReferences);
            modelBuilder.Entity<WithholdingTax>().Ignore(s => s.ReferencedByMe);
            modelBuilder.Entity<WithholdingTax>().Ignore(s => s.ReferencedToMe);
            modelBuilder.Entity<WithholdingTax>().Ignore(s => s.RefDocuments);

            modelBuilder.Entity<ExpenseList>().Ignore(s => s.DocumentReferences);
            modelBuilder.Entity<ExpenseList>().Ignore(s => s.ReferencedByMe);
            modelBuilder.Entity<ExpenseList>().Ignore(s => s.ReferencedToMe);
            modelBuilder.Entity<ExpenseList>().Ignore(s => s.RefDocuments);
            modelBuilder.Entity<ExpenseList>().Ignore(s => s.RefDocumentStatus);
            modelBuilder.Entity<ExpenseList>().Ignore(s => s.RefDocumentStatusString);

            // ReceivableInvoice, like Quotation and WithholdingTax, excludes only the four
            // reference properties.
            modelBuilder.Entity<ReceivableInvoice>().Ignore(s => s.DocumentReferences);
            modelBuilder.Entity<ReceivableInvoice>().Ignore(s => s.ReferencedByMe);
            modelBuilder.Entity<ReceivableInvoice>().Ignore(s => s.ReferencedToMe);
            modelBuilder.Entity<ReceivableInvoice>().Ignore(s => s.RefDocuments);

            modelBuilder.Entity<CashInvoice>().HasRequired(s => s.Company).WithMany(s => s.CashInvoice).HasForeignKey(c => c.CompanyId);
            modelBuilder.Entity<CashInvoice>().HasRequired(s => s.Contact).WithMany(s => s.CashInvoice).HasForeignKey(c => c.ContactId);
            modelBuilder.Entity<CashInvoice>().HasRequired(s => s.CreatedByUser).WithMany(s => s.CashInvoiceCreatedByUser).HasForeignKey(c => c.CreatedBy);
            modelBuilder.Entity<CashInvoice>().HasOptional(s => s.ApprovedByClient).WithMany(s => s.CashInvoiceApprovedByClient).HasForeignKey(c => c.ApprovedByClientId);
            modelBuilder.Entity<CashInvoice>().HasOptional(s => s.ApprovedByUser).WithMany(s => s.CashInvoiceApprovedByUser).HasForeignKey(c => c.ApprovedBy);
            modelBuilder.Entity<CashInvoice>().HasOptional(s => s.Sales).WithMany(s => s.CashInvoiceSales).HasForeignKey(c => c.SalesId);
            modelBuilder.Entity<CashInvoice>().HasOptional(s => s.Gallery).WithMany(s => s.CashInvoice).HasForeignKey(c => c.GalleryId);

            modelBuilder.Entity<Invoice>().HasRequired(s => s.Company).WithMany(s => s.Invoice).HasForeignKey(c => c.CompanyId);
            modelBuilder.Entity<Invoice>().HasRequired(s => s.Contact).WithMany(s => s.Invoice).HasForeignKey(c => c.ContactId);
            modelBuilder.Entity<Invoice>().HasRequired(s => s.CreatedByUser).WithMany(s => s.InvoiceCreatedByUser).HasForeignKey(c => c.CreatedBy);
            modelBuilder.Entity<Invoice>().HasOptional(s => s.ApprovedByClient).WithMany(s => s.InvoiceApprovedByClient).HasForeignKey(c => c.ApprovedByClientId);
            modelBuilder.Entity<Invoice>().HasOptional(s => s.ApprovedByUser).WithMany(s => s.InvoiceApprovedByUser).HasForeignKey(c => c.ApprovedBy);
            modelBuilder.Entity<Invoice>().HasOptional(s => s.Sales).WithMany(s => s.InvoiceSales).HasForeignKey(c => c.SalesId);
            modelBuilder.Entity<Invoice>().HasOptional(s => s.Gallery).WithMany(s => s.Invoice).HasForeignKey(c => c.GalleryId);

            modelBuilder.Entity<Receipt>().HasRequired(s => s.Company).WithMany(s => s.Receipt).HasForeignKey(c => c.CompanyId);
            modelBuilder.Entity<Receipt>().HasRequired(s => s.Contact).WithMany(s => s.Receipt).HasForeignKey(c => c.ContactId);
            modelBuilder.Entity<Receipt>().HasRequired(s => s.CreatedByUser).WithMany(s => s.ReceiptCreatedByUser).HasForeignKey(c => c.CreatedBy);
            modelBuilder.Entity<Receipt>().HasOptional(s => s.ApprovedByClient).WithMany(s => s.ReceiptApprovedByClient).HasForeignKey(c => c.ApprovedByClientId);
            modelBuilder.Entity<Receipt>().HasOptional(s => s.ApprovedByUser).WithMany(s => s.ReceiptApprovedByUser).HasForeignKey(c => c.ApprovedBy);
            modelBuilder.Entity<Receipt>().HasOptional(s => s.Sales).WithMany(s => s.ReceiptSales).HasForeignKey(c => c.SalesId);
            modelBuilder.Entity<Receipt>().HasOptional(s => s.Gallery).WithMany(s => s.Receipt).HasForeignKey(c => c.GalleryId);

            // Unlike the sales-side documents, PurchaseOrder, and Purchase after it, configure no
            // ApprovedByClient or Sales link.
            modelBuilder.Entity<PurchaseOrder>().HasRequired(s => s.Company).WithMany(s => s.PurchaseOrder).HasForeignKey(c => c.CompanyId);
            modelBuilder.Entity<PurchaseOrder>().HasRequired(s => s.Contact).WithMany(s => s.PurchaseOrder).HasForeignKey(c => c.ContactId);
            modelBuilder.Entity<PurchaseOrder>().HasRequired(s => s.CreatedByUser).WithMany(s => s.PurchaseOrderCreatedByUser).HasForeignKey(c => c.CreatedBy);
            modelBuilder.Entity<PurchaseOrder>().HasOptional(s => s.ApprovedByUser).WithMany(s => s.PurchaseOrderApprovedByUser).HasForeignKey(c => c.ApprovedBy);
            modelBuilder.Entity<PurchaseOrder>().HasOptional(s => s.Gallery).WithMany(s => s.PurchaseOrder).HasForeignKey(c => c.GalleryId);

            modelBuilder.Entity<Purchase>().HasRequired(s => s.Company).WithMany(s => s.Purchase).HasForeignKey(c => c.CompanyId);
            modelBuilder.Entity<Purchase>().HasRequired(s => s.Contact).WithMany(s => s.Purchase).HasForeignKey(c => c.ContactId);
            modelBuilder.Entity<Purchase>().HasRequired(s => s.CreatedByUser).WithMany(s => s.PurchaseCreatedByUser).HasForeignKey(c => c.CreatedBy);
            modelBuilder.Entity<Purchase>().HasOptional(s => s.ApprovedByUser).WithMany(s => s.PurchaseApprovedByUser).HasForeignKey(c => c.ApprovedBy);
            modelBuilder.Entity<Purchase>().HasOptional(s => s.Gallery).WithMany(s => s.Purchase).HasForeignKey(c => c.GalleryId);

            modelBuilder.Entity<DebitNote>().HasRequired(s => s.Company).WithMany(s => s.DebitNote).HasForeignKey(c => c.CompanyId);
            modelBuilder.Entity<DebitNote>().HasRequired(s => s.Contact).WithMany(s => s.DebitNote).HasForeignKey(c => c.ContactId);
            modelBuilder.Entity<DebitNote>().HasRequired(s => s.CreatedByUser).WithMany(s => s.DebitNoteCreatedByUser).HasForeignKey(c => c.CreatedBy);
            modelBuilder.Entity<DebitNote>().HasOptional(s => s.ApprovedByClient).WithMany(s => s.DebitNoteApprovedByClient).HasForeignKey(c => c.ApprovedByClientId);
            modelBuilder.Entity<DebitNote>().HasOptional(s => s.ApprovedByUser).WithMany(s => s.DebitNoteApprovedByUser).HasForeignKey(c => c.ApprovedBy);
            modelBuilder.Entity<DebitNote>().HasOptional(s => s.Sales).WithMany(s => s.DebitNoteSales).HasForeignKey(c => c.SalesId);
            modelBuilder.Entity<DebitNote>().HasOptional(s => s.Gallery).WithMany(s => s.DebitNote).HasForeignKey(c => c.GalleryId);

            modelBuilder.Entity<CreditNote>().HasRequired(s => s.Company).WithMany(s => s.CreditNote).HasForeignKey(c => c.CompanyId);
            modelBuilder.Entity<CreditNote>().HasRequired(s => s.Contact).WithMany(s => s.CreditNote).HasForeignKey(c => c.ContactId);
            modelBuilder.Entity<CreditNote>().HasRequired(s => s.CreatedByUser).WithMany(s => s.CreditNoteCreatedByUser).HasForeignKey(c => c.CreatedBy);
            modelBuilder.Entity<CreditNote>().HasOptional(s => s.ApprovedByClient).WithMany(s => s.CreditNoteApprovedByClient).HasForeignKey(c => c.ApprovedByClientId);
            modelBuilder.Entity<CreditNote>().HasOptional(s => s.ApprovedByUser).WithMany(s => s.CreditNoteApprovedByUser).HasForeignKey(c => c.ApprovedBy);
            modelBuilder.Entity<CreditNote>().HasOptional(s => s.Sales).WithMany(s => s.CreditNoteSales).HasForeignKey(c => c.SalesId);
            modelBuilder.Entity<CreditNote>().HasOptional(s => s.Gallery).WithMany(s => s.CreditNote).HasForeignKey(c => c.GalleryId);

            // WithholdingTax configures only company, contact and an optional gallery, with no
            // creator or approval link.
            modelBuilder.Entity<WithholdingTax>().HasRequired(s => s.Company).WithMany(s => s.WithholdingTax).HasForeignKey(c => c.CompanyId);
            modelBuilder.Entity<WithholdingTax>().HasRequired(s => s.Contact).WithMany(s => s.WithholdingTax).HasForeignKey(c => c.ContactId);
            modelBuilder.Entity<WithholdingTax>().HasOptional(s => s.Gallery).WithMany(s => s.WithholdingTax).HasForeignKey(c => c.GalleryId);

            // The contact is optional through NullableContactId, matching the Contact-side
            // configuration. The expense category is required.
            modelBuilder.Entity<ExpenseList>().HasRequired(s => s.Company).WithMany(s => s.ExpenseList).HasForeignKey(c => c.CompanyId);
            modelBuilder.Entity<ExpenseList>().HasOptional(s => s.Contact).WithMany(s => s.ExpenseList).HasForeignKey(c => c.NullableContactId);
            modelBuilder.Entity<ExpenseList>().HasOptional(s => s.Gallery).WithMany(s => s.ExpenseList).HasForeignKey(c => c.GalleryId);
            modelBuilder.Entity<ExpenseList>().HasRequired(s => s.ExpenseCategory).WithMany(s => s.ExpenseList).HasForeignKey(c => c.ExpenseCategoryId);

            // This optional link from a bank account to a chart-of-accounts entry names no foreign
            // key property and no inverse, so EF's conventions choose the key column.
            modelBuilder.Entity<BankAccount>().HasOptional(s => s.ChartOfAccount);

            // ChartOfAccountId is SystemChartOfAccount's key, and the next line also makes it the
            // foreign key to ChartOfAccount.
            modelBuilder.Entity<SystemChartOfAccount>().HasKey(t => t.ChartOfAccountId);

            // This is one-to-zero-or-one. A ChartOfAccount may have one SystemChartOfAccount, and
            // each SystemChartOfAccount belongs to exactly one ChartOfAccount, sharing its key.
            modelBuilder.Entity<ChartOfAccount>().HasOptional(t => t.SystemChartOfAccount).WithRequired(t => t.ChartOfAccount);

            // Every PayrollDetail belongs to exactly one Payroll through PayrollId.
            modelBuilder.Entity<Payroll>().HasMany(c => c.PayrollDetail).WithRequired(c => c.Payroll).HasForeignKey(c => c.PayrollId);

            // The creator and the modifier are both required. Each has its own foreign key and
            // inverse collection, so the two stay distinct relationships.
            modelBuilder.Entity<Payroll>().HasRequired(s => s.CreatedByUser).WithMany(s => s.PayrollCreatedByUser).HasForeignKey(c => c.CreatedBy);
            modelBuilder.Entity<Payroll>().HasRequired(s => s.ModifiedByUser).WithMany(s => s.PayrollModifiedByUser).HasForeignKey(c => c.ModifiedBy);

            // A payroll detail also needs LastModifiedBy to point at an existing row.
            modelBuilder.Entity<PayrollDetail>().HasRequired(s => s.LastModifiedByUser).WithMany(s => s.PayrollDetailLastModifiedByUser).HasForeignKey(c => c.LastModifiedBy);

            // Each detail needs an Employee; its link to an ExpenseList through ExpenseId, on the
            // next line, is optional.
            modelBuilder.Entity<Employee>().HasMany(c => c.PayrollDetail).WithRequired(c => c.Employee).HasForeignKey(c => c.EmployeeId);
            modelBuilder.Entity<PayrollDetail>().HasOptional(s => s.ExpenseList).WithMany(s => s.PayrollDetail).HasForeignKey(c => c.ExpenseId);
 
            // A null initializer tells EF not to create, check or migrate the database for this
            // context type. The schema, including the two SQL functions, must already exist and
            // match the model.
            Database.SetInitializer<InvoicingEntities>(null);
            // The SQL functions: the table function's row type, and their declarations.
            modelBuilder.ComplexType<BusinessCategoryView>();
            // Store-model conventions run when the builder produces the final model, after all the
            // fluent configuration. This call's position among the others therefore does not
            // change what the convention sees.
            modelBuilder.Conventions.Add(new DbFunctionsConvention());
            base.OnModelCreating(modelBuilder);
        }


    }

}
