/*
 * Collects extension helpers for the accounting documents: mapping between entity classes and
 * DocumentTypes values, VAT and serial-number arithmetic, picking invoice view paths and paper
 * settings from company preferences, building localized select lists from resource files, and
 * preparing Mongo document fields for display. The methods share no state. Each reads only its
 * arguments, and the translation helpers also read the current thread's UI culture. The three
 * type-mapping methods throw FlowDataException with MisUsageOfData on unknown input instead of
 * returning a default. SplitAddress and SaveInternalNotesToMongo are the only ones that change an
 * existing document, the first in memory and the second through the Mongo handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using Core;
using Core.Extensions;
using Dallanix.Data.Exceptions;
using Dallanix.Data.Handlers;
using Dallanix.Data.Models;
using Dallanix.Data.Models.Mongo;
using Dallanix.Data.Mongo;
using Dallanix.Data.Resources;
using MongoDB.Bson;
using MongoDB.Driver;
using CompanyPreferences = Dallanix.Data.CompanyPreferences;

namespace Dallanix.Data.Extensions
{
    public static class DocumentExtensions
    {
        #region Method

        /// <summary>
        /// Maps a document instance to its DocumentTypes value by comparing the runtime class for
        /// exact equality, so a subclass of a listed type does not match and falls through to the
        /// exception. A null Document throws NullReferenceException at GetType.
        /// </summary>
        public static DocumentTypes GetDocumentType<T>(this T Document)
        {
            Type entityType = Document.GetType();
            // Entity Framework lazy-loading proxies live in this namespace and derive from the
            // real entity class, so stepping to BaseType lets the typeof comparisons below match
            // proxied entities.
            if(entityType.BaseType != null && entityType.Namespace != null && entityType.Namespace.Equals("System.Data.Entity.DynamicProxies"))
            {
                entityType = entityType.BaseType;
            }
            if (entityType == typeof(PurchaseOrder)) { return DocumentTypes.PurchaseOrder; }
            else if (entityType == typeof(Purchase)) { return DocumentTypes.Purchase; }
            else if (entityType == typeof(Quotation)) { return DocumentTypes.Quotation; }
            else if (entityType == typeof(BillingNote)) { return DocumentTypes.BillingNote; }
            else if (entityType == typeof(Invoice)) { return DocumentTypes.Invoice; }
            else if (entityType == typeof(Receipt)) { return DocumentTypes.Receipt; }
            else if (entityType == typeof(WithholdingTax)) { return DocumentTypes.WHT; }
            else if (entityType == typeof(ExpenseList)) { return DocumentTypes.ExpenseList; }
            else if (entityType == typeof(CreditNote)) { return DocumentTypes.CreditNote; }
            else if (entityType == typeof(DebitNote)) { return DocumentTypes.DebitNote; }
            else if (entityType == typeof(ReceivableInvoice)) { return DocumentTypes.ReceivableInvoice; }
            else if (entityType == typeof(CashInvoice)) { return DocumentTypes.CashInvoice; }
            else if (entityType == typeof(OutstandingPaymentsView)) { return (DocumentTypes)((OutstandingPaymentsView)(object)Document).DocumentTypes; }
            else if (entityType == typeof(OutstandingInvoicesView)) { return (DocumentTypes)((OutstandingInvoicesView)(object)Document).DocumentTypes; }
            else if (entityType == typeof(PurchaseTaxDocumentView)) { return (DocumentTypes)((PurchaseTaxDocumentView)(object)Document).DocumentTypes; }
            else { throw new FlowDataException(DataExceptionCode.MisUsageOfData, "Wrong Type Passed In"); }
        }

        /// <summary>
        /// Same mapping as the generic overload but from a Type, with no proxy unwrapping and no
        /// view types, so a proxy type or a view type throws here.
        /// </summary>
        public static DocumentTypes GetDocumentType(this Type entityType)
        {
            if (entityType == typeof(PurchaseOrder)) { return DocumentTypes.PurchaseOrder; }
            else if (entityType == typeof(Purchase)) { return DocumentTypes.Purchase; }
            else if (entityType == typeof(Quotation)) { return DocumentTypes.Quotation; }
            else if (entityType == typeof(BillingNote)) { return DocumentTypes.BillingNote; }
            else if (entityType == typeof(Invoice)) { return DocumentTypes.Invoice; }
            else if (entityType == typeof(Receipt)) { return DocumentTypes.Receipt; }
            else if (entityType == typeof(WithholdingTax)) { return DocumentTypes.WHT; }
            else if (entityType == typeof(ExpenseList)) { return DocumentTypes.ExpenseList; }
            else if (entityType == typeof(CreditNote)) { return DocumentTypes.CreditNote; }
            else if (entityType == typeof(DebitNote)) { return DocumentTypes.DebitNote; }
            else if (entityType == typeof(ReceivableInvoice)) { return DocumentTypes.ReceivableInvoice; }
            else if (entityType == typeof(CashInvoice)) { return DocumentTypes.CashInvoice; }
            else { throw new FlowDataException(DataExceptionCode.MisUsageOfData, "Wrong Type Passed In"); }
        }

        /// <summary>
        /// Reverse mapping from enum to entity class. Only the eight values in the switch are
        /// handled; any other value, such as Purchase, Receipt, CreditNote or DebitNote, drops out
        /// of the switch and throws with the value's name in the message.
        /// </summary>
        public static Type GetDocumentEntityType(this DocumentTypes _type)
        {
            switch (_type)
            {
                case DocumentTypes.Quotation:
                    return typeof(Quotation);
                case DocumentTypes.BillingNote:
                    return typeof(BillingNote);
                case DocumentTypes.PurchaseOrder:
                    return typeof(PurchaseOrder);
                case DocumentTypes.Invoice:
                    return typeof(Invoice);
                case DocumentTypes.WHT:
                    return typeof(WithholdingTax);
                case DocumentTypes.ExpenseList:
                    return typeof(ExpenseList);
                case DocumentTypes.ReceivableInvoice:
                    return typeof(ReceivableInvoice);
                case DocumentTypes.CashInvoice:
                    return typeof(CashInvoice);
            }
            throw new FlowDataException(DataExceptionCode.MisUsageOfData, "No Type to return for documenttype " + _type.ToString());
        }

        /// <summary>
        /// Backs VAT out of a VAT-inclusive total, treating VATRate as a percentage. Example: Total
        /// 107 with VATRate 7 gives 107 * 100 / 107 = 100. Documents without VAT return Total
        /// unchanged.
        /// </summary>
        public static decimal GetTotalWithoutVAT(this MongoDocument mongoDocument)
        {
            if (mongoDocument.IsVat)
            {
                var vatRate = mongoDocument.VATRate;
                return ((mongoDocument.Total * 100) / (100 + vatRate));
            }
            else
            {
                return mongoDocument.Total;
            }
        }

        /// <summary>
        /// Builds the Razor view path for printing an invoice: the A5 template yields
        /// "~/Views/Invoice/_InvoicePageA5.cshtml", and every other template setting yields
        /// "~/Views/Invoice/_InvoicePage.cshtml".
        /// </summary>
        public static string GetDocumentTemplateView(this Company CurrentCompany)
        {
            string InvFile = "";
            if (CurrentCompany.CompanyPreferences.DocumentTemplates == DocumentTemplates.Template_A5)
            {
                InvFile = "_InvoicePageA5";
            }
            else
            {
                InvFile = "_InvoicePage";
            }
            return "~/Views/Invoice/" + InvFile + ".cshtml";
        }

        /// <summary>
        /// Returns one fixed packing-slip view path; the company argument is not read.
        /// </summary>
        public static string GetTemplateSheetView(this Company CurrentCompany)
        {
            var templateView = "~/Views/TemplateSheet/_PackingSlipA4.cshtml";
            return templateView;
        }

        /// <summary>
        /// Returns an integer paper setting from the company's template choice: Template_A4 and
        /// Template_e give 1, Template_A5 gives 11, and any other template gives 9.
        /// </summary>
        public static int GetDocumentTemplatePaperKind(this Company CurrentCompany)
        {
            if (CurrentCompany.CompanyPreferences.DocumentTemplates == DocumentTemplates.Template_A4 || CurrentCompany.CompanyPreferences.DocumentTemplates == DocumentTemplates.Template_e)
            {
                return 1;
            }
            else if (CurrentCompany.CompanyPreferences.DocumentTemplates == DocumentTemplates.Template_A5)
            {
                return 11;
            }
            else
            {
                return 9;
            }
        }

        /// <summary>
        ///  Select Item with this format
        ///  Text : Key will be use to display to user
        ///  Value : To be store in database (Value)
        /// </summary>
        /// <param name="ResourceManager"></param>
        /// <param name="Language"></param>
        /// <returns></returns>
        public static List<CustomSelectItem> ToSelectListItem(this ResourceManager ResourceManager, CultureType Language)
        {
            // The rest of this method is the shared pattern of the Private and Personal variants
            // below; only the key filter differs.
            List<CustomSelectItem> items = new List<CustomSelectItem>();

            // Reads the resource set for the culture named by the lower-cased Language enum,
            // falling back to parent cultures, and keeps keys starting with DocumentTitle whose
            // names end in neither Personal nor Private.
            foreach (DictionaryEntry item in ResourceManager.GetResourceSet(new System.Globalization.CultureInfo(Language.ToString().ToLower()), true, true).Cast<System.Collections.DictionaryEntry>().Where(a => a.Key.ToString().StartsWith("DocumentTitle") && !a.Key.ToString().EndsWith("Personal") && !a.Key.ToString().EndsWith("Private")))
            {
                string key = item.Key.ToString().Trim();
                string value = item.Value.ToString().Trim();
                // Text and Value both hold the localized title; the resource key is kept only in
                // the data-key attribute for the page to read.
                var data = new CustomSelectItem { Value = value, Text = value };
                data.AdditionalProperties.Add("data-key", key);


                // If in the future we will create more config from document section. We will new method on resource
                if ((ResourceManager.BaseName == "Dallanix.Data.Resources.LblInvoice"))
                {
                    // The extra markup applies only to the LblInvoice resource. Keys starting
                    // DocumentTitle3 get the one-receipt flag, keys starting DocumentTitle6 or
                    // DocumentTitle7 get the partial-receipt flag, and every other invoice title
                    // has the shared ReceiptTitle appended to its display text.
                    if (key.StartsWith("DocumentTitle3"))
                    {
                        data.AdditionalProperties.Add("data-trigger-one-receipt", "true");
                    }
                    else if (ResourceManager.BaseName == "Dallanix.Data.Resources.LblInvoice" && (key.StartsWith("DocumentTitle6") || key.StartsWith("DocumentTitle7")))
                    {
                        data.AdditionalProperties.Add("data-trigger-use-partialreceipt", "true");
                    }
                    else if ((ResourceManager.BaseName == "Dallanix.Data.Resources.LblInvoice"))
                    {
                        // Only Text changes, so Value still stores the bare title while the user
                        // sees, for example, "Title + ReceiptTitle" in the current language.
                        data.Text = data.Text + " + " + LblAccountingHubShared.ResourceManager.GetResourceSet(new System.Globalization.CultureInfo(Language.ToString().ToLower()), true, true).GetString("ReceiptTitle");
                    }
                }
                items.Add(data);
            }
            return items;
        }


        /// <summary>
        /// Extracts the numeric running number from a formatted document serial. Purchase and
        /// Expense read the last 6 characters and WHT and Advance read the last 10. All other
        /// running types go straight to the fallback scan, because serialAsLong stays 0.
        /// </summary>
        public static long ToSerialNumber(this RunningNumberType _runningType, string DocumentSerial)
        {
            // Lets cut by Current Setting
            long serialAsLong = 0;

            switch (_runningType)
            {
                case RunningNumberType.Purchase:
                    // TryParse writes 0 on failure, so a non-numeric tail leaves serialAsLong at 0
                    // and triggers the fallback below.
                    long.TryParse(DocumentSerial.GetLast(6), out serialAsLong);
                    break;

                case RunningNumberType.Expense:
                    long.TryParse(DocumentSerial.GetLast(6), out serialAsLong);
                    break;

                case RunningNumberType.WHT:
                    long.TryParse(DocumentSerial.GetLast(10), out serialAsLong);
                    break;
                case RunningNumberType.Advance:
                    long.TryParse(DocumentSerial.GetLast(10), out serialAsLong);
                    break;
            }

            // if unable to get serial from parsing. just try find.
            if (serialAsLong <= 0)
            {
                // found the first character
                for (int i = 0; i <= DocumentSerial.Length; i++)
                {
                    // Tries ever shorter suffixes until one parses to a positive number. Example:
                    // "AB12" fails at "AB12" and "B12", then returns 12 from "12". "-5" parses to
                    // -5, which is not positive, so the scan moves on to "5". A serial with a
                    // non-digit at its end, such as "12A", never parses, and the method returns 0.
                    // When i reaches Length the suffix is empty and fails. DocumentSerial must be
                    // non-null here because its Length is read.
                    long.TryParse(DocumentSerial.Substring(i), out serialAsLong);
                    if (serialAsLong > 0)
                    {
                        return serialAsLong;
                    }
                }
            }

            return serialAsLong;
        }

        // Search using key as Private and split same kind of these items
        public static List<CustomSelectItem> ToSelectListItemPrivate(this ResourceManager ResourceManager, CultureType Language)
        {
            List<CustomSelectItem> items = new List<CustomSelectItem>();

            // Same pipeline as ToSelectListItem, but it keeps only DocumentTitle keys ending in
            // Private, so these items never appear in the general list.
            foreach (DictionaryEntry item in ResourceManager.GetResourceSet(new System.Globalization.CultureInfo(Language.ToString().ToLower()), true, true).Cast<System.Collections.DictionaryEntry>().Where(a => a.Key.ToString().StartsWith("DocumentTitle") && a.Key.ToString().EndsWith("Private")))
            {
                string key = item.Key.ToString().Trim();
                string value = item.Value.ToString().Trim();
                var data = new CustomSelectItem { Value = value, Text = value };
                data.AdditionalProperties.Add("data-key", key);


                // If in the future we will create more config from document section. We will new method on resource
                if ((ResourceManager.BaseName == "Dallanix.Data.Resources.LblInvoice"))
                {
                    // Same LblInvoice flag and ReceiptTitle rules as in ToSelectListItem, keyed on
                    // the start of the key, so a Private key starting DocumentTitle3 still gets
                    // the one-receipt flag.
                    if (key.StartsWith("DocumentTitle3"))
                    {
                        data.AdditionalProperties.Add("data-trigger-one-receipt", "true");
                    }
                    else if (ResourceManager.BaseName == "Dallanix.Data.Resources.LblInvoice" && (key.StartsWith("DocumentTitle6") || key.StartsWith("DocumentTitle7")))
                    {
                        data.AdditionalProperties.Add("data-trigger-use-partialreceipt", "true");
                    }
                    else if ((ResourceManager.BaseName == "Dallanix.Data.Resources.LblInvoice"))
                    {
                        data.Text = data.Text + " + " + LblAccountingHubShared.ResourceManager.GetResourceSet(new System.Globalization.CultureInfo(Language.ToString().ToLower()), true, true).GetString("ReceiptTitle");
                    }
                }

                items.Add(data);
            }
            return items;
        }

        // Search using key as Personal and split the same item
        public static List<CustomSelectItem> ToSelectListItemPersonal(this ResourceManager ResourceManager, CultureType Language)
        {
            List<CustomSelectItem> items = new List<CustomSelectItem>();

            // Keeps only DocumentTitle keys ending in Personal, the set that ToSelectListItem
            // excludes; the per-item handling below matches the other two list builders.
            foreach (DictionaryEntry item in ResourceManager.GetResourceSet(new System.Globalization.CultureInfo(Language.ToString().ToLower()), true, true).Cast<System.Collections.DictionaryEntry>().Where(a => a.Key.ToString().StartsWith("DocumentTitle") && a.Key.ToString().EndsWith("Personal")))
            {
                string key = item.Key.ToString().Trim();
                string value = item.Value.ToString().Trim();
                var data = new CustomSelectItem { Value = value, Text = value };
                data.AdditionalProperties.Add("data-key", key);


                // If in the future we will create more config from document section. We will new method on resource
                if ((ResourceManager.BaseName == "Dallanix.Data.Resources.LblInvoice"))
                {
                    if (key.StartsWith("DocumentTitle3"))
                    {
                        data.AdditionalProperties.Add("data-trigger-one-receipt", "true");
                    }
                    else if (ResourceManager.BaseName == "Dallanix.Data.Resources.LblInvoice" && (key.StartsWith("DocumentTitle6") || key.StartsWith("DocumentTitle7")))
                    {
                        data.AdditionalProperties.Add("data-trigger-use-partialreceipt", "true");
                    }
                    else if ((ResourceManager.BaseName == "Dallanix.Data.Resources.LblInvoice"))
                    {
                        data.Text = data.Text + " + " + LblAccountingHubShared.ResourceManager.GetResourceSet(new System.Globalization.CultureInfo(Language.ToString().ToLower()), true, true).GetString("ReceiptTitle");
                    }
                }

                items.Add(data);
            }
            return items;
        }

        /// <summary>
        /// Select Item with this format
        /// key will be use to display to user and Be store in database (Value)
        /// </summary>
        /// <param name="ResourceManager"></param>
        /// <param name="Language"></param>
        /// <returns></returns>
        public static List<DictionaryEntry> ToSelectListItemVat(this ResourceManager ResourceManager, CultureType Language)
        {
            // Returns raw key/value entries for keys starting with GLDocumentTitle, leaving out
            // those ending in NoVat. Keys with no Vat suffix are included here and in the NoVat
            // list alike.
            return ResourceManager.GetResourceSet(new System.Globalization.CultureInfo(Language.ToString().ToLower()), true, true).Cast<System.Collections.DictionaryEntry>().Where(a => a.Key.ToString().StartsWith("GLDocumentTitle") && !a.Key.ToString().EndsWith("NoVat")).ToList();
        }

        /// <summary>
        /// Select Item with this format
        /// key will be use to display to user and store in database (Value)
        /// </summary>
        /// <param name="ResourceManager"></param>
        /// <param name="Language"></param>
        /// <returns></returns>
        public static List<DictionaryEntry> ToSelectListItemNoVat(this ResourceManager ResourceManager, CultureType Language)
        {
            // Mirror of the VAT list: drops keys ending in WithVat, so it keeps the NoVat keys
            // plus any unsuffixed GLDocumentTitle keys.
            return ResourceManager.GetResourceSet(new System.Globalization.CultureInfo(Language.ToString().ToLower()), true, true).Cast<System.Collections.DictionaryEntry>().Where(a => a.Key.ToString().StartsWith("GLDocumentTitle") && !a.Key.ToString().EndsWith("WithVat")).ToList();
        }

        #endregion

        #region Internal Notes

        public static void SaveInternalNotesToMongo(this InvoiceMongoDataHandler _handler, string docId, string _internalNotes)
        {
            // The update sets only InternalNotes, so other fields of the stored document are left
            // as they are.
            var updateDefinition = Builders<MongoDocument>.Update.Set(x => x.InternalNotes, _internalNotes);
            // docId must be a valid ObjectId hex string, or the ObjectId constructor throws before
            // any update reaches the handler.
            _handler.UpdateDocument(new ObjectId(docId), updateDefinition);
        }

        #endregion

        #region GetDocumentTranslation

        public static string GetCompanyName(this MongoDocument CurrentDocument)
        {
            // Uses the English name only when the UI culture's two-letter code is "en" and
            // CompanyNameEn is non-empty. This check does not trim, unlike the address helpers, so
            // a whitespace-only English name is still returned.
            if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == CultureType.en.ToString().ToLower() && CurrentDocument.CompanyNameEn != null && !CurrentDocument.CompanyNameEn.Equals(string.Empty))
            {
                return CurrentDocument.CompanyNameEn;
            }
            return CurrentDocument.CompanyName;
        }

        public static string GetCompanyAddressLine1(this MongoDocument CurrentDocument)
        {
            // The address helpers decide by the English first line. When CompanyAddressEn has
            // non-blank text, all three lines switch to English together.
            if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == CultureType.en.ToString().ToLower() && CurrentDocument.CompanyAddressEn != null && !CurrentDocument.CompanyAddressEn.Trim().Equals(string.Empty))
            {
                return CurrentDocument.CompanyAddressEn;
            }
            return CurrentDocument.CompanyAddress;
        }

        public static string GetCompanyAddressLine2(this MongoDocument CurrentDocument)
        {
            if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == CultureType.en.ToString().ToLower() && CurrentDocument.CompanyAddressEn != null && !CurrentDocument.CompanyAddressEn.Trim().Equals(string.Empty))
            {
                // Returns CompanyAddressLine2En even when it is empty, as long as the English
                // first line is filled, which keeps the lines from mixing languages.
                return CurrentDocument.CompanyAddressLine2En;
            }
            return CurrentDocument.CompanyAddressLine2;
        }

        public static string GetCompanyAddressLine3(this MongoDocument CurrentDocument)
        {
            if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == CultureType.en.ToString().ToLower() && CurrentDocument.CompanyAddressEn != null && !CurrentDocument.CompanyAddressEn.Trim().Equals(string.Empty))
            {
                return CurrentDocument.CompanyAddressLine3En;
            }
            return CurrentDocument.CompanyAddressLine3;
        }

        public static string GetCompanyBranch(this MongoDocument CurrentDocument)
        {
            // Branch has its own check. BranchEn is used only in an English UI and only when it
            // has non-blank text.
            if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == CultureType.en.ToString().ToLower() && CurrentDocument.BranchEn != null && !CurrentDocument.BranchEn.Trim().Equals(string.Empty))
            {
                return CurrentDocument.BranchEn;
            }
            return CurrentDocument.Branch;
        }

        #endregion

        #region Xfdf

        public static IMongoDocument SplitAddress(this IMongoDocument CurrentDocument)
        {
            if (CurrentDocument.ContactAddress != null && !CurrentDocument.ContactAddress.Trim().Equals(string.Empty))
            {
                // Splitting on both Environment.NewLine and "\n" handles CRLF and LF text, and
                // dropping empty entries collapses blank lines. Example: "A\r\nB\n\nC\nD" becomes
                // A, B, C, D. The blank check above guarantees at least one entry.
                string[] fullContactAddress = CurrentDocument.ContactAddress.Split(new string[] { Environment.NewLine, "\n" }, StringSplitOptions.RemoveEmptyEntries);
                CurrentDocument.ContactAddress = fullContactAddress[0].Trim();
                CurrentDocument.ContactAddressLine2 = fullContactAddress.Length > 1 ? fullContactAddress[1].Trim() : string.Empty;
                if (fullContactAddress.Length > 2)
                {
                    CurrentDocument.ContactAddressLine3 = string.Empty;
                    for (int i = 2; i < fullContactAddress.Length; i++)
                    {
                        CurrentDocument.ContactAddressLine3 += fullContactAddress[i].Trim();
                        if (i != fullContactAddress.Length - 1)
                        {
                            CurrentDocument.ContactAddressLine3 += Environment.NewLine;
                        }
                    }
                }
                else
                {
                    CurrentDocument.ContactAddressLine3 = string.Empty;
                }
            }
            else
            {
                CurrentDocument.ContactAddressLine2 = string.Empty;
                CurrentDocument.ContactAddressLine3 = string.Empty;
            }

            return CurrentDocument;
        }

        #endregion

        #region Binding For web

        /// <summary>
        /// Four document types count as payable: PurchaseOrder, Purchase, ExpenseList and WHT.
        /// Every other value, including CreditNote and Receipt, is reported as receivable.
        /// </summary>
        public static FinancialActions GetFinancialAction(this DocumentTypes documentType)
        {
            var payableDoc = new List<DocumentTypes>()
            {
                DocumentTypes.PurchaseOrder,
                DocumentTypes.Purchase,
                DocumentTypes.ExpenseList,
                DocumentTypes.WHT
            };

            if (payableDoc.Contains(documentType))
            {
                return FinancialActions.Payable;
            }
            return FinancialActions.Receivable;
        }

        /// <summary>
        /// Only Purchase (stock in) and Invoice (stock out) affect inventory. Every other type
        /// returns null, meaning no stock movement.
        /// </summary>
        public static InventoryType? GetInventoryType(this DocumentTypes documentType)
        {
            switch (documentType)
            {
                case DocumentTypes.Purchase:
                    return InventoryType.Importing;
                case DocumentTypes.Invoice:
                    return InventoryType.Exporting;
            }
            return null;
        }

        #endregion 

        #region Recognition

        /// <summary>
        /// Builds a new T and copies each public instance property of the source's runtime type by
        /// name. T must have a writable property of the same name and compatible type for each one,
        /// or the lookup or SetValue throws.
        /// </summary>
        public static T CloneAndUpCast<T>(this IMongoDocument source) where T : IMongoDocument, new()
        {
            T copy = new T();
            MemberInfo[] memberInfos = source.GetType().GetMembers(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty);
            for (int i = 0; i < memberInfos.Length; i++)
            {
                if (memberInfos[i].MemberType == MemberTypes.Property)
                {
                    // Values are assigned as they are, so reference-typed properties end up shared
                    // between the source and the copy.
                    copy.GetType().GetProperty(memberInfos[i].Name).SetValue(copy, source.GetType().GetProperty(memberInfos[i].Name).GetValue(source, null), null);
                }
            }
            return copy;
        }

        /// <summary>
        /// Picks the running-number modified timestamp that company preferences hold for this
        /// entity class. ExpenseList and WithholdingTax have no per-type field, and unlisted types
        /// fall back to the general RunningNumberSettingsModifiedOn.
        /// </summary>
        public static DateTime? GetRunningModifiedOn(this Type entityType, CompanyPreferences companyPreferences)
        {
            DateTime? runningModifiedOn;
            if (entityType == typeof(Quotation))
            {
                runningModifiedOn = companyPreferences.QuotationRunningNumberModifiedOn;
            }
            else if (entityType == typeof(BillingNote))
            {
                runningModifiedOn = companyPreferences.BillingNoteRunningNumberModifiedOn;
            }
            else if (entityType == typeof(ReceivableInvoice))
            {
                runningModifiedOn = companyPreferences.ReceivableInvoiceRunningNumberModifiedOn;
            }
            else if (entityType == typeof(Invoice))
            {
                runningModifiedOn = companyPreferences.InvoiceRunningNumberModifiedOn;
            }
            else if (entityType == typeof(PurchaseOrder))
            {
                runningModifiedOn = companyPreferences.PurchaseOrderRunningNumberModifiedOn;
            }
            else if (entityType == typeof(Purchase))
            {
                runningModifiedOn = companyPreferences.PurchaseRunningNumberModifiedOn;
            }
            else if (entityType == typeof(Receipt))
            {
                runningModifiedOn = companyPreferences.ReceiptRunningNumberModifiedOn;
            }
            else if (entityType == typeof(CreditNote))
            {
                runningModifiedOn = companyPreferences.CreditNoteRunningNumberModifiedOn;
            }
            else if (entityType == typeof(DebitNote))
            {
                runningModifiedOn = companyPreferences.DebitNoteRunningNumberModifiedOn;
            }
            else if (entityType == typeof(CashInvoice))
            {
                runningModifiedOn = companyPreferences.CashInvoiceRunningNumberModifiedOn;
            }
            else if (entityType == typeof(ExpenseList))
            {
                runningModifiedOn = null;
            }
            else if (entityType == typeof(WithholdingTax))
            {
                runningModifiedOn = null;
            }
            else
            {
                runningModifiedOn = companyPreferences.RunningNumberSettingsModifiedOn;
            }

            // A missing timestamp is replaced with a fixed default, so despite the nullable return
            // type the result always has a value.
            if (!runningModifiedOn.HasValue)
            {
                runningModifiedOn = new DateTime(2016, 1, 1, 0, 0, 1);
            }

            return runningModifiedOn;
        }

        #endregion Recognition
    }
}
