/*
 * Defines the data entities `UserPreferences`, `WithholdingTax`, `ExpenseMedia` and the empty
 * `Document` base, together with extension methods that turn banks, bank accounts, companies,
 * contacts, expenses, categories, invoices, receipts, users and document references into anonymous
 * objects or JSON strings for the client. Many types have a pair of methods: `ToTokenInputJson`
 * builds a list of objects, and `ToTokenInputJsonString` passes the same kind of list through
 * `CustomJavaScriptSerializer.Serialize`. Some string variants reuse the object method, while
 * others build their own, smaller field set. The extensions keep no shared state; each call builds
 * new objects from its arguments, so any navigation properties it reads must already be loaded or
 * loadable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;
using Core;
using Core.Util.AWSHelpers;
using Dallanix.Data;
using Dallanix.Data.Mongo;
using Dallanix.Data.Interfaces.Document;
using Dallanix.Data.Resources;
using Dallanix.Data.Extensions;
using Dallanix.Data.Handlers.Documents;

namespace Dallanix.Data
{
    /// <summary>
    /// Per-user settings row. `UserId` is both the primary key and the foreign key to `User`, so
    /// each user can have at most one row.
    /// </summary>
    public class UserPreferences
    {
        [Key]
        [Column(Order = 0)]
        public Int64 UserId { get; set; }

        /// <summary>
        /// Mapped to a fixed-length `nchar` column of two characters. `StringLength(2)` makes
        /// validation reject longer values.
        /// </summary>
        [StringLength(2)]
        [Column(TypeName = "nchar")]
        public String Language { get; set; }

        public String SignatureUrl { get; set; }

        public Int32 Currency { get; set; }

        public String RubberStampUrl { get; set; }

        /// <summary>
        /// Virtual navigation, so Entity Framework can lazy-load the owning user through `UserId`.
        /// </summary>
        [ForeignKey("UserId")]
        public virtual User User { get; set; }
    }
}

namespace Dallanix.Data
{
    /// <summary>
    /// Entity Framework entity for a withholding tax document, keyed by `Id`. It links to
    /// `Company`, `Contact` and an optional `Gallery` through the matching foreign key ids. Members
    /// marked `NotMapped` are only held in memory: they are never stored and come back at their
    /// defaults when the entity is reloaded.
    /// </summary>
    public class WithholdingTax : Document, IDocument, IGLDocument
    {
        [Key]
        [Column(Order = 0)]
        public Int64 Id { get; set; }
        public Int64 ContactId { get; set; }
        public Int64 CompanyId { get; set; }

        public WithholdingTaxStatus Status { get; set; }
        /// <summary>
        /// Read-only numeric form of `Status`. Because it has no setter, JSON serialization writes
        /// it out, but incoming JSON can never set it.
        /// </summary>
        public int StatusInt
        {
            get { return (int)Status; }
        }
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }

        public Int64 CreatedBy { get; set; } 

        public DateTime PublishedOn { get; set; }
        public String DocumentSerial { get; set; }
        public String DocumentId { get; set; }
        public Entity Entity { get; set; }

        public IncomeType IncomeType { get; set; }

        public Decimal Income { get; set; }

        public Decimal IncomeNoVat { get; set; }

        public Decimal Value { get; set; }

        public Boolean IsVat { get; set; }

        public Decimal TaxRate { get; set; }

        public Decimal TaxAmount { get; set; }

        public Boolean IsDelete { set; get; }

        /// <summary>
        /// Nullable, so a record may have no gallery; the `Gallery` navigation is then null.
        /// </summary>
        public Int64? GalleryId { set; get; }

        public int VatRate { get; set; }

        public String TextOther { get; set; }
        public String Remarks { get; set; }

        public TaxType TaxType { get; set; }
        public String InternalNotes { get; set; }
        public Decimal RoundingAdjustment { get; set; }


        public DateTime? DueDate { get; set; }
        public String Name { get; set; }

        /// <summary>
        /// Not mapped: it only carries state for the current request and is lost on reload.
        /// </summary>
        [NotMapped]
        public Boolean IsReCalculate { get; set; }

        [NotMapped]
        public PartialPaymentMethod? PartialPaymentMethod { get; set; }


        public DateTime DocumentDate { get; set; }

        /// <summary>
        /// Computed by the database. Entity Framework never sends it on insert or update and reads
        /// the stored value back after saving, so values set in code are not persisted.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public Int64? DocumentSerialNoPrefix { get; set; }

        public Decimal SocialSecurityAmount { get; set; }

        public Nullable<Int64> ResetTransactionId { get; set; }

        /// <summary>
        /// `VatAmount`, `ExemptAmount`, `VatableAmount` and `TotalAfterDiscount` are not mapped;
        /// anything that needs them after a reload must set them again.
        /// </summary>
        [NotMapped]
        public Decimal? VatAmount { get; set; }
        [NotMapped]
        public Decimal ExemptAmount { get; set; }
        [NotMapped]
        public Decimal VatableAmount { get; set; }

        [NotMapped]
        public Decimal TotalAfterDiscount { get; set; }

        public RuleCompileStatus RuleCompileStatus { get; set; }

        /// <summary>
        /// Both `JsonIgnore` and `NotMapped` apply, so this flag is neither stored nor sent to the
        /// client.
        /// </summary>
        [JsonIgnore]
        [NotMapped]
        public Boolean Published { get; set; }

        /// <summary>
        /// The navigation is left out of JSON, so serializing this entity does not walk into the
        /// company object graph through lazy loading.
        /// </summary>
        [JsonIgnore]
        [ForeignKey("CompanyId")]
        public virtual Company Company { get; set; }

        [JsonIgnore]
        [NotMapped]
        public Decimal? Tax { get; set; }

        [JsonIgnore]
        [NotMapped]
        public Decimal InlineVatValue { get; set; }

        [JsonIgnore]
        [NotMapped]
        public Decimal InlineDiscountValue { get; set; }

        /// <summary>
        /// Left out of JSON, like `Company`; the contact is reached through `ContactId`, which is
        /// not nullable, so every record needs a contact.
        /// </summary>
        [JsonIgnore]
        [ForeignKey("ContactId")]
        public virtual Contact Contact { get; set; }

        [JsonIgnore]
        [ForeignKey("GalleryId")]
        public virtual Gallery Gallery { get; set; }
        [JsonIgnore]
        [NotMapped]
        public Decimal? VATValue { get; set; }

        public int RunningNumberType { get; set; }

        public Boolean Approved { get; set; }

        public String ProvidentFundNumber { get; set; }
        public Decimal? ProvidentFundAmount { get; set; }
        public TaxPayments? TaxPayment { get; set; }
        public String TaxPaymentOthers { get; set; }
        public DateTime? RunningModifiedOn { get; set; }
        public Decimal SubTotal { get; set; }
        public String SaleAndPurchaseChannel { get; set; }
        /// <summary>
        /// Explicit `IDocument` implementations can only be reached through an `IDocument`-typed
        /// reference. Like the other ignored members, they are neither stored nor serialized.
        /// </summary>
        [JsonIgnore]
        [NotMapped]
        bool IDocument.IsVatInclusive { get; set; }
        [JsonIgnore]
        [NotMapped]
        bool IDocument.IsInlineDiscount { get; set; }
        [JsonIgnore]
        [NotMapped]
        bool IDocument.IsInlineVat { get; set; }

        public List<DocumentReference> DocumentReferences { get; set; }
        public List<DocumentReference> ReferencedToMe { get; set; }
        public List<DocumentReference> ReferencedByMe { get; set; }
        /// <summary>
        /// Each entry pairs an `IDocument` with an `IMongoDocument`. This property has no mapping
        /// attributes, unlike the ignored members above.
        /// </summary>
        public List<Tuple<IDocument, IMongoDocument>> RefDocuments { get; set; }

        /// <summary>
        /// MigrationData
        /// </summary>
        public Boolean IsMigrate { get; set; }
    }
}

namespace Dallanix.Data
{
    /// <summary>
    /// Both methods produce the same `id`, `name`, `countrycode` shape per bank; the string form
    /// serializes that list instead of returning it.
    /// </summary>
    public static class ListBankExtensions
    {

        /// <summary>
        /// Keeps the input order. An empty list gives an empty result, while a null list throws at
        /// the `foreach`.
        /// </summary>
        public static List<object> ToTokenInputJson(this List<Bank> banks)
        {
            List<object> result = new List<object>();
            foreach (Bank bank in banks)
            {
                var o = new { id = bank.Id, name = bank.Name, countrycode = bank.CountryCode };
                result.Add(o);
            }
            return result;
        }

        public static String ToTokenInputJsonString(this List<Bank> banks)
        {
            List<object> result = new List<object>();

            foreach (Bank bank in banks)
            {
                var o = new { id = bank.Id, name = bank.Name, countrycode = bank.CountryCode };
                result.Add(o);
            }

            return CustomJavaScriptSerializer.Serialize(result);
        }
    }
}

namespace Dallanix.Data
{
    /// <summary>
    /// Bank account projections build their `id` from `BankId`, an underscore and `AccountNumber`.
    /// For example, `BankId` 4 with account "0123456789" gives "4_0123456789", so the same account
    /// number at two banks still gets distinct ids.
    /// </summary>
    public static class ListBankAccountExtensions
    {

        public static List<object> ToTokenInputJson(this List<BankAccount> banks)
        {
            List<object> result = new List<object>();
            foreach (BankAccount bank in banks)
            {
                var o = new
                {
                    id = bank.BankId + "_" + bank.AccountNumber,
                    bankId = bank.BankId,
                    accountNumber = bank.AccountNumber,
                    accountName = bank.AccountName,
                    accountType = bank.AccountType,
                    branch = bank.Branch
                };
                result.Add(o);
            }
            return result;
        }

        /// <summary>
        /// `Text` is the `LblBank` resource whose name matches the `AccountType` enum name, then "
        /// - ", then the number as formatted by `FormatBankAccount` for that bank. If no resource
        /// matches, `GetString` returns null and the text starts with " - ". `Value` uses the same
        /// underscore id as the other projections.
        /// </summary>
        public static List<CustomSelectItem> ToTokenCustomSelectItem(this List<BankAccount> banks)
        {
            List<CustomSelectItem> result = new List<CustomSelectItem>();
            foreach (BankAccount bank in banks)
            {
                var o = new CustomSelectItem
                {
                    Value = bank.BankId + "_" + bank.AccountNumber,
                    Text = LblBank.ResourceManager.GetString(bank.AccountType.ToString()) + " - " + bank.AccountNumber.FormatBankAccount(bank.BankId),
                    IconClass = ""
                };
                result.Add(o);
            }
            return result;
        }

        /// <summary>
        /// Same per-account shape as the list `ToTokenInputJson`, but built again here rather than
        /// reusing it, so a field added to one must also be added to the other.
        /// </summary>
        public static String ToTokenInputJsonString(this List<BankAccount> banks)
        {
            List<object> result = new List<object>();

            foreach (BankAccount bank in banks)
            {
                var o = new
                {
                    id = bank.BankId + "_" + bank.AccountNumber,
                    bankId = bank.BankId,
                    accountNumber = bank.AccountNumber,
                    accountName = bank.AccountName,
                    accountType = bank.AccountType,
                    branch = bank.Branch
                };

                result.Add(o);
            }

            return CustomJavaScriptSerializer.Serialize(result);
        }
        /// <summary>
        /// Single-account variant. It adds `outstandingBalance`, `lastOutstandingBalance` and
        /// `lastOutstandingBalanceDate`, which the list variants leave out.
        /// </summary>
        public static object ToTokenInputJson(this BankAccount bank)
        {
            var o = new
            {
                id = bank.BankId + "_" + bank.AccountNumber,
                bankId = bank.BankId,
                accountNumber = bank.AccountNumber,
                accountName = bank.AccountName,
                accountType = bank.AccountType,
                branch = bank.Branch,
                outstandingBalance = bank.OutstandingBalance,
                lastOutstandingBalance = bank.LastOutstandingBalance,
                lastOutstandingBalanceDate = bank.LastOutstandingBalanceDate
            };
            return o;
        }

        /// <summary>
        /// Serializes exactly the single-account shape, so the balance fields are included here but
        /// not in the list string form.
        /// </summary>
        public static String ToTokenInputJsonString(this BankAccount bank)
        {

            object result = bank.ToTokenInputJson();

            return CustomJavaScriptSerializer.Serialize(result);
        }

        /// <summary>
        /// The `Bank` navigation must be loaded, or this throws. Only an exact, case-sensitive
        /// "KBANK" gets its own description; any other code, including null, falls to the default
        /// description.
        /// </summary>
        public static string GetBalanceDescription(this BankAccount bank)
        {
            switch (bank.Bank.BankCode)
            {
                case "KBANK" : return LblBank.BalanceDescriptionKBank; 
                default: return LblBank.BalanceDescriptionFlow;
            }
        }

    }
}

namespace Dallanix.Data
{
    public static class ListReceiptExtensions
    {
        /// <summary>
        /// Each receipt's own `ToJSON` decides the object shape, and the input order is kept.
        /// `CompanyPreferences` is read before the loop, so a company without preferences throws
        /// even when the receipt list is empty.
        /// </summary>
        public static List<object> ToPairItemJson(this IEnumerable<Receipt> receipts, Company _currentCompany)
        {
            int runningType = (int)_currentCompany.CompanyPreferences.RunningNumberType;
            List<Object> results = new List<object>();
            foreach (var receipt in receipts)
            {
                results.Add(receipt.ToJSON());
            }
            return results;
        }
        public static String ToTokenInputJsonString(this IEnumerable<Receipt> receipts, Company _currentCompany)
        {
            // Serializes the list from `ToPairItemJson`, so it has the same precondition on
            // `CompanyPreferences`.
            return CustomJavaScriptSerializer.Serialize(receipts.ToPairItemJson(_currentCompany));
        }
    }
}

namespace Dallanix.Data
{
    public static class ListCompanyExtensions
    {
        /// <summary>
        /// Full company object for the client. `logoImage` is the fixed media bucket URL, then the
        /// company Id, then "/images/", then `LogoImage`; for example, company 42 with "logo.png"
        /// ends in "42/images/logo.png". A null `LogoImage` leaves just the folder path. Null
        /// contact person, phones and email become empty strings, while names and addresses pass
        /// through as they are. `CompanyPreferences` must be non-null, since it is read for
        /// `businessType` and the nested preferences object.
        /// </summary>
        public static Object ToObject(this Company company)
        {
            S3Util s3 = new S3Util();
            string path = company.Id + "/images/";
            path = "https://dallanix-media.s3.amazonaws.com/" + path;

            return
                new
                {
                    id = company.Id,
                    companyType = company.CompanyType,
                    companyTypeString = company.CompanyType.ToString(),
                    businessType = company.CompanyPreferences.BusinessType,
                    businessTypeString = company.CompanyPreferences.BusinessType.ToString(),
                    nameLocal = company.NameLocal,
                    nameForeign = company.NameForeign,
                    addressLocal = company.AddressLocal,
                    addressForeign = company.AddressForeign,
                    addressLocalLine2 = company.AddressLocalLine2,
                    addressForeignLine2 = company.AddressForeignLine2,
                    addressLocalLine3 = company.AddressLocalLine3,
                    addressForeignLine3 = company.AddressForeignLine3,
                    taxid = company.CompanyTaxId,
                    branch = company.Branch,
                    branchForeign = company.BranchForeign,
                    contactPerson = (company.ContactPerson == null) ? string.Empty : company.ContactPerson,
                    telephone1 = (company.Phone1 == null) ? string.Empty : company.Phone1,
                    telephone2 = (company.Phone2 == null) ? string.Empty : company.Phone2,
                    telephone3 = (company.Phone3 == null) ? string.Empty : company.Phone3,
                    email = (company.Email == null) ? string.Empty : company.Email,
                    logoImage = path + company.LogoImage,
                    invoiceTextNav = company.GetNavigationMenuText(DocumentTypes.Invoice),
                    quotationTextNav = company.GetNavigationMenuText(DocumentTypes.Quotation),
                    receiptTextNav = company.GetNavigationMenuText(DocumentTypes.Receipt),
                    receiptTextLabel = company.GetLabelTextAsHTML(DocumentTypes.Receipt).ToString(),
                    purchaseOrderTextNav = company.GetNavigationMenuText(DocumentTypes.PurchaseOrder),
                    vatRate = company.VATRate,
                    companyPreferences = company.CompanyPreferences.ToTokenInputJson(),
                    printOneInvoice = company.CompanyPreferences.PrintOneInvoice
                };
        }
        /// <summary>
        /// Short company token: local name and address lines only. `tokenType` is fixed at 3 here,
        /// while the contact list in `ListExpenseVendorExtensions` uses 1. Null fields pass through
        /// unchanged.
        /// </summary>
        public static List<object> ToShortTokenInputJson(this IEnumerable<Company> companies)
        {
            List<object> result = new List<object>();
            foreach (Company company in companies)
            {
                var o =
                    new
                    {
                        id = company.Id,
                        name = company.NameLocal,
                        tokenType = 3,
                        address = company.AddressLocal,
                        address2 = company.AddressLocalLine2,
                        address3 = company.AddressLocalLine3,
                        taxid = company.CompanyTaxId,
                        branch = company.Branch
                    };
                result.Add(o);
            }
            return result;
        }
        /// <summary>
        /// Medium company shape without logo, preferences or navigation texts. Contact person, two
        /// phones and email are turned from null into empty strings, while `website`, `fax` and
        /// `remark` may still be null.
        /// </summary>
        public static Object ToTokenInputJson(this Company company)
        {
            return
                new
                {
                    id = company.Id,
                    name = company.NameLocal,
                    address = company.AddressLocal,
                    address2 = company.AddressLocalLine2,
                    address3 = company.AddressLocalLine3,
                    taxid = company.CompanyTaxId,
                    branch = company.Branch,
                    contactPerson = (company.ContactPerson == null) ? string.Empty : company.ContactPerson,
                    telephone1 = (company.Phone1 == null) ? string.Empty : company.Phone1,
                    telephone2 = (company.Phone2 == null) ? string.Empty : company.Phone2,
                    email = (company.Email == null) ? string.Empty : company.Email,
                    website = company.Websites,
                    fax = company.Fax,
                    remark = company.Remarks
                };
        }
        /// <summary>
        /// Reuses the single-company `ToTokenInputJson`, so list items and single objects always
        /// share one shape.
        /// </summary>
        public static List<object> ToTokenInputJson(this IEnumerable<Company> companies)
        {
            List<object> result = new List<object>();
            foreach (Company company in companies)
            {
                result.Add(company.ToTokenInputJson());
            }
            return result;
        }
        /// <summary>
        /// Builds the same list as the list `ToTokenInputJson` before serializing it.
        /// </summary>
        public static String ToTokenInputJsonString(this IEnumerable<Company> companies)
        {
            List<object> result = new List<object>();
            foreach (Company company in companies)
            {
                result.Add(company.ToTokenInputJson());
            }
            return CustomJavaScriptSerializer.Serialize(result);
        }
    }
}

namespace Dallanix.Data
{
    public static class CompanyExtensions
    {
        /// <summary>
        /// Unlike the list string variant, this serializes the full `ToObject` shape, with logo,
        /// preferences and navigation texts, not the medium `ToTokenInputJson` shape.
        /// </summary>
        public static String ToTokenInputJsonString(this Company company)
        {
            object result = ListCompanyExtensions.ToObject(company);

            return CustomJavaScriptSerializer.Serialize(result);
        }
       
    }
}

namespace Dallanix.Data
{
    public static class CompanyPreferencesExtensions
    {

        
        /// <summary>
        /// `RunningNumberType` and `DocumentTemplates` are sent as their `ToString` text, not as
        /// numbers, so `DocumentTemplates` must be non-null. The other fields pass through
        /// unchanged.
        /// </summary>
        public static Object ToTokenInputJson(this CompanyPreferences companyp)
        {
            return
                new
                {
                    showwithholding = companyp.ShowWithHolding,
                    runningnumbertype = companyp.RunningNumberType.ToString(),
                    printoneinvoice = companyp.PrintOneInvoice,
                    settingsinitiated = companyp.SettingsInitiated,
                    documentTemplates = companyp.DocumentTemplates.ToString(),
                    emailMessageTemplate = companyp.EmailMessageTemplate,
                };
        }
    }
}

namespace Dallanix.Data
{
    public static class ListCompanyTagExtensions
    {
        /// <summary>
        /// Each tag becomes an object with only `id`, holding the tag value. Order and duplicates
        /// are kept, and the result is a materialized list returned as `object`.
        /// </summary>
        public static Object ToTokenInputJson(this List<CompanyTag> companyTags)
        {
            return companyTags.Select(h => new
            {
                id = h.Tag
            }).ToList();
        }
    }
}

namespace Dallanix.Data
{
    /// <summary>
    /// Empty base class; `WithholdingTax` derives from it.
    /// </summary>
    public class Document
    {
    }
}

namespace Dallanix.Data
{
    public static class DocumentReferenceExtensions
    {

        /// <summary>
        /// Keeps only the serial and type of each reference. An empty input returns null rather
        /// than an empty list, so callers and the JSON output must handle null; a null input
        /// throws.
        /// </summary>
        public static List<object> ToObjectList(this List<DocumentReference> documentReferences)
        {
            List<object> list = new List<object>();

            documentReferences.ForEach(doc =>
            {
                var otherDoc = new { documentSerial = doc.DocumentSerial, documentType = doc.DocumentType };
                list.Add(otherDoc);
            });
            return list.Count == 0 ? null : list;
        }
    }
}

namespace Dallanix.Data
{
    public static class UsersExtensions
    {
        public static List<object> ToTokenInputJson(this List<User> users)
        {
            List<object> result = new List<object>();
            foreach (User user in users)
            {
                var o = new
                {
                    id = user.Id,
                    name = (user.Firstname != null || user.Lastname != null) ? user.Firstname + " " + user.Lastname : user.Email
                };
                result.Add(o);
            }
            return result;
        }

    }
}

namespace Dallanix.Data
{
    public static class ListDocumentReferenceExtensions
    {
        /// <summary>
        /// Copies only the eight listed properties into a new `DocumentReference`; every other
        /// member of the copy is left at its default, so serialized output never carries data
        /// beyond these fields. The source object is not changed.
        /// </summary>
        public static DocumentReference ToTokenInputJson(this DocumentReference documentReference)
        {
            return new DocumentReference {
                ReferenceId = documentReference.ReferenceId,
                ReferenceDocumentType = documentReference.ReferenceDocumentType,
                ReferenceDocumentSerial = documentReference.ReferenceDocumentSerial,
                DocumentSerial = documentReference.DocumentSerial,
                DocumentId = documentReference.DocumentId,
                DocumentType = documentReference.DocumentType,
                CompanyId = documentReference.CompanyId,
                Type = documentReference.Type
            };
        }

        /// <summary>
        /// Builds new copies in input order, so later changes to the result do not touch the
        /// originals.
        /// </summary>
        public static List<DocumentReference> ToTokenInputJson(this IEnumerable<DocumentReference> documentReferences)
        {
            List<DocumentReference> result = new List<DocumentReference>();
            foreach (var documentReference in documentReferences)
            {
                result.Add(documentReference.ToTokenInputJson());
            }
            return result;
        }

       public static String ToTokenInputJsonString(this IEnumerable<DocumentReference> documentReferences)
        {
            // Serializes the trimmed copies made by `ToTokenInputJson`, not the original
            // references.
            return CustomJavaScriptSerializer.Serialize(documentReferences.ToTokenInputJson());
        }
    }
}

namespace Dallanix.Data
{
    public static class ExpenseCategoryExtensions
    {

        /// <summary>
        /// Lower-case `toJSON` returns just `id` and `name`. It is a separate method from the
        /// `ToJSON` called on receipts, invoices and expenses.
        /// </summary>
        public static Object toJSON(this ExpenseCategory category)
        {
            return new
            {
                id = category.Id,
                name = category.Name,
            };

        }

        /// <summary>
        /// `sortOrder` is 1 when `IsShare` is true and 0 otherwise, and `isAllow` mirrors
        /// `IsShare`. `isCategory` is always false, and `count` and `count2` are always 0.
        /// </summary>
        public static String ToTokenInputJsonString(this ExpenseCategory category, Company _currentCompany)
        {
            return CustomJavaScriptSerializer.Serialize(
                new
                {
                    id = category.Id,
                    name = category.Name,
                    isCategory = false,
                    isAllow = category.IsShare,
                    sortOrder = (category.IsShare) ? 1 : 0,
                    count = 0,
                    count2 = 0
                }
                );
        }

        /// <summary>
        /// Only `id` and `name`, with the name left untrimmed, unlike the product category list
        /// below.
        /// </summary>
        public static List<Object> ToJson(this List<ExpenseCategory> categories, Company _currentCompany)
        {
            List<object> result = new List<object>();
            foreach (ExpenseCategory category in categories)
            {
                result.Add(
                        new
                        {
                            id = category.Id,
                            name = category.Name
                        }
                    );
            }
            return result;
        }

        /// <summary>
        /// Builds the same per-item shape as the single-category `ToTokenInputJsonString`, in list
        /// order.
        /// </summary>
        public static List<Object> ToTokenInputJson(this List<ExpenseCategory> categories, Company _currentCompany, DocumentQuery _searchQuery = null)
        {
            List<object> result = new List<object>();
            foreach (ExpenseCategory category in categories)
            {
                result.Add(
                        new
                        {
                            id = category.Id,
                            name = category.Name,
                            isCategory = false,
                            isAllow = category.IsShare,
                            sortOrder = (category.IsShare) ? 1 : 0,
                            count = 0,
                            count2 = 0
                        }
                    );
            }
            return result;
        }
    }
}

namespace Dallanix.Data
{
    /// <summary>
    /// Plain holder for an expense's image and thumbnail references, with `HasImage` and
    /// `MediaType` alongside them.
    /// </summary>
    public class ExpenseMedia
    {
        public String Image { get; set; }
        public String Thumbnail { get; set; }
        public Boolean HasImage { get; set; }
        public MediaTypes MediaType { get; set; }
    }
}

namespace Dallanix.Data
{
    public static class ListExpenseListExtensions
    {
        public static List<object> ToPairItemJson(this IEnumerable<ExpenseList> expenses, Company _currentCompany)
        {
            // `CompanyPreferences` is read before the loop, so a company without preferences
            // throws even for an empty list. Each item's shape comes from the expense's own
            // `ToJSON`.
            int runningType = (int)_currentCompany.CompanyPreferences.RunningNumberType;
            List<Object> results = new List<object>();
            foreach (var expense in expenses)
            {
                results.Add(expense.ToJSON());
            }
            return results;
        }
        public static List<object> ToTokenInputJson(this List<ExpenseList> expenses, Company _currentCompany, String MediaPath)
        {
            // One `S3Util` instance is created per call and passed to the `ExpenseMedia` call for
            // every expense.
            S3Util s3 = new S3Util();
            List<Object> results = new List<object>();
            // References whose referenced document is an expense are filtered and trimmed once,
            // before the loop. Each expense then takes those whose `ReferenceId` equals its Id.
            var otherDocuments = _currentCompany.DocumentReference.Where(d => d.ReferenceDocumentType == DocumentTypes.Expense).ToList().ToTokenInputJson();
            // References whose own document is an expense are also filtered once; each expense
            // later takes those whose `DocumentId` equals its Id. Every expense rescans both
            // lists, so the cost grows with expenses times references.
            var allReferences = _currentCompany.DocumentReference.Where(d => d.DocumentType == DocumentTypes.Expense).ToList().ToTokenInputJson();

            foreach (var expense in expenses)
            {
                // `value` is `ValueIncludeVat` when `IsTax` is true, otherwise `Value`.
                // `vendorType` is `Contact` when a contact is loaded, else `Vendor` when `Vendor`
                // is set, else `Custom`. `publishedOnIso` formats `PublishedOn` as stored, with
                // 'T' and 'Z' written as literal characters and no time-zone conversion.
                // `duration` is month then year with no zero padding, so month 3 gives "3-"
                // followed by the year. Null remarks become empty strings, and the category name
                // is trimmed.
                results.Add(new
                {
                    id = expense.Id.ToString(),
                    idRaw = expense.Id,
                    otherDocuments = otherDocuments.Where(d => d.ReferenceId == expense.Id).ToList(),
                    allReferences = allReferences.Where(d => d.DocumentId == expense.Id).ToList(),
                    description = expense.Description,
                    isMedia2S3 = MediaExtensions.ExpenseMedia(expense, _currentCompany, MediaPath, s3, true),
                    expenseCategoryId = expense.ExpenseCategoryId,
                    expenseCategoryName = expense.ExpenseCategory != null ? expense.ExpenseCategory.Name.Trim() : string.Empty,
                    value = (expense.IsTax) ? expense.ValueIncludeVat : expense.Value,
                    valueIncludeVat = expense.ValueIncludeVat,
                    valueExcluded = expense.Value,
                    status = expense.Status,
                    imageThumbnailUrl = expense.ReceiptImage,
                    contactId = (expense.Contact != null) ? expense.Contact.Id.ToString() : string.Empty,
                    contactName = expense.Contact != null ? expense.Contact.NameLocal : string.Empty,
                    vendorType = expense.Contact != null ? VendorType.Contact : ((expense.Vendor != null) ? VendorType.Vendor : VendorType.Custom),
                    documentSerial = expense.DocumentSerial,
                    isTax = expense.IsTax,
                    taxRefundable = expense.TaxRefundable,
                    bankAccountNumber = expense.BankAccountNumber,
                    documentDate = expense.PublishedOn,
                    publishedOn = expense.PublishedOn,
                    publishedOnIso = expense.PublishedOn.ToString("yyyy-MM-ddTHH:mm:ssZ"),
                    duration = (expense.PublishedOn.Month).ToString() + "-" + (expense.PublishedOn.Year).ToString(),
                    remarks = (expense.Remarks != null) ? expense.Remarks : String.Empty,
                    month = expense.PublishedOn.Month,
                    year = expense.PublishedOn.Year
                }
                );
            }
            return results;
        }
        /// <summary>
        /// Smaller shape with no references or media. `ExpenseCategory` and `Contact` are read
        /// without null checks, so every expense needs both loaded or this throws. Remarks may be
        /// null in the output.
        /// </summary>
        public static String ToTokenInputJsonString(this List<ExpenseList> expenses)
        {
            List<Object> results = new List<object>();
            foreach (var expense in expenses)
            {
                results.Add(new
                {
                    id = expense.Id,
                    description = expense.Description,
                    imageThumbnailUrl = expense.ReceiptImage,
                    expenseCategoryId = expense.ExpenseCategoryId,
                    expenseCategoryName = expense.ExpenseCategory.Name,
                    value = (expense.IsTax) ? expense.ValueIncludeVat : expense.Value,
                    valueIncludeVat = expense.ValueIncludeVat,
                    valueExcluded = expense.Value,
                    status = expense.Status,
                    contactId = expense.ContactId,
                    contactName = expense.Contact.NameLocal,
                    documentSerial = expense.DocumentSerial,
                    isTax = expense.IsTax,
                    taxRefundable = expense.TaxRefundable,
                    publishedOn = expense.PublishedOn,
                    remarks = expense.Remarks
                }
                );
            }
            return CustomJavaScriptSerializer.Serialize(results);
        }
    }
}

namespace Dallanix.Data
{
    // Has no columns: Entity Framework would map it as an empty complex type and fail the model.
    [NotMapped]
    public class ExpenseVendor
    {
    }
}

namespace Dallanix.Data
{
    public static class ListExpenseVendorExtensions
    {
        /// <summary>
        /// Lower-case `toJSON` on a contact returns only `id` and the local name.
        /// </summary>
        public static Object toJSON(this Contact vendor)
        {
            return new
            {
                id = vendor.Id,
                name = vendor.NameLocal,
            };
        }

        /// <summary>
        /// Contact token for mixed pickers: `tokenType` is fixed at 1, and the tax id key is
        /// spelled `taxId`, unlike the company token's `taxid`.
        /// </summary>
        public static List<Object> ToTokenInputJson(this List<Contact> vendors)
        {
            List<object> result = new List<object>();
            foreach (Contact vendor in vendors)
            {
                result.Add(
                        new
                        {
                            id = vendor.Id,
                            name = vendor.NameLocal,
                            tokenType = 1,
                            address = vendor.AddressLocal,
                            address2 = vendor.AddressLocalLine2,
                            address3 = vendor.AddressLocalLine3,
                            taxId = vendor.CompanyTaxId,
                            branch = vendor.Branch
                        }
                    );
            }
            return result;
        }

        /// <summary>
        /// The string form carries only `id` and `name`, so the address and tax fields of the list
        /// `ToTokenInputJson` are not in it.
        /// </summary>
        public static String ToTokenInputJsonString(this List<Contact> vendors)
        {
            List<object> result = new List<object>();
            foreach (Contact vendor in vendors)
            {
                result.Add(
                        new
                        {
                            id = vendor.Id,
                            name = vendor.NameLocal
                        }
                    );
            }
            return CustomJavaScriptSerializer.Serialize(result);
        }
    }
}

namespace Dallanix.Data
{
    public static class ExpenseVendorExtensions
    {

        /// <summary>
        /// Single-contact counterpart of the list string form, with the same two fields.
        /// </summary>
        public static String ToTokenInputJsonString(this Contact vendor)
        {
            return CustomJavaScriptSerializer.Serialize(new
            {
                id = vendor.Id,
                name = vendor.NameLocal
            }
                );
        }
    }
}

namespace Dallanix.Data
{
    public static class InvoiceExtensions
    {
        /// <summary>
        /// Each invoice's own `ToJSON` decides the shape. `CompanyPreferences` is read first, so it
        /// must be non-null even for an empty sequence.
        /// </summary>
        public static List<object> ToPairItemJson(this IEnumerable<Invoice> invoices, Company _currentCompany)
        {
            int runningType = (int)_currentCompany.CompanyPreferences.RunningNumberType;
            List<Object> results = new List<object>();
            foreach (var invoice in invoices)
            {
                results.Add(invoice.ToJSON());
            }
            return results;
        }

        /// <summary>
        /// The `Select` is materialized at once with `ToList`, so the sequence is read only once.
        /// Each invoice needs a loaded `Contact` and a non-null `DocumentSerial`, since both are
        /// dereferenced.
        /// </summary>
        public static object ToSearchResultJson(this IEnumerable<Invoice> invoices, Company _currentCompany)
        {
            var resultList = invoices.Select(j => new
            {
                id = j.Id,
                contactName = j.Contact.NameLocal,
                name = j.Name,
                publishedOn = j.PublishedOn,
                documentSerial = j.DocumentSerial.ToString(),
                value = j.Value,
                remarks = j.Remarks
            }
            ).ToList();
            return resultList;
        }
    }
}

namespace Dallanix.Data
{
    public static class ProductCategoryExtensions
    {

        /// <summary>
        /// Serializes only `id` and `name`, without trimming the name.
        /// </summary>
        public static String ToTokenInputJsonString(this ProductCategory category)
        {
            return CustomJavaScriptSerializer.Serialize(
                new
                {
                    id = category.Id,
                    name = category.Name,
                }
                );
        }

        /// <summary>
        /// Trims each name, so a category with a null `Name` throws. Order follows the input list.
        /// </summary>
        public static List<Object> ToTokenInputJson(this List<ProductCategory> categories)
        {
            List<object> result = new List<object>();
            foreach (ProductCategory category in categories)
            {
                result.Add(
                        new
                        {
                            id = category.Id,
                            name = category.Name.Trim(),
                        }
                    );
            }
            return result;
        }
    }
}
