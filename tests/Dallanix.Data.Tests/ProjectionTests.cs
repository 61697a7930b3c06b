/*
 * Tests the JSON and text projections of companies, users, tags, categories, contacts, expenses
 * and matched documents. The J helper serializes with CustomJavaScriptSerializer and parses the
 * result, so assertions can read fields by name. NewCompany supplies a shared company with id 42,
 * titles, preferences and an empty reference list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Core;
using Dallanix.Data.Extensions;
using Dallanix.Data.Models.Mongo;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Dallanix.Data.Tests
{
    public class ProjectionTests
    {
        static JToken J(object o)
        {
            return JToken.Parse(CustomJavaScriptSerializer.Serialize(o));
        }

        static Company NewCompany()
        {
            // The DocumentReference list starts empty so a test can add references to it, as the
            // expense token test does.
            return new Company
            {
                Id = 42, NameLocal = "ACME", LogoImage = "logo.png", VATRate = 7,
                CompanyPreferences = new CompanyPreferences
                {
                    InvoiceTitleEN = "Invoice", ReceiptTitleEN = "Receipt/Tax Invoice/Delivery",
                    RunningNumberType = RunningNumberType.ByYear, DocumentTemplates = DocumentTemplates.Template_A5
                },
                DocumentReference = new List<DocumentReference>()
            };
        }

        [Fact]
        public void CompanyJsonCarriesLogoUrlTitlesAndPreferences()
        {
            // The UI culture is set to en-US only for the call and restored right after it, before
            // the assertions run.
            var ui = CultureInfo.CurrentUICulture;
            CultureInfo.CurrentUICulture = new CultureInfo("en-US");
            string json = NewCompany().ToTokenInputJsonString();
            CultureInfo.CurrentUICulture = ui;

            // The raw JSON holds no '<', yet the parsed receiptTextLabel contains a span, so the
            // serializer writes angle brackets in escaped form.
            Assert.DoesNotContain("<", json);
            var o = JObject.Parse(json);
            // The logo becomes an absolute URL built from the company id 42, an images folder and
            // the file name.
            Assert.Equal("https://dallanix-media.s3.amazonaws.com/42/images/logo.png", (string)o["logoImage"]);
            Assert.Equal("Invoice", (string)o["invoiceTextNav"]);
            // The long receipt title is cut to Receipt/Tax Invoice plus an ellipsis and kept whole
            // in the title attribute. The short invoice title above is used as is.
            Assert.Equal("<span title='Receipt/Tax Invoice/Delivery'>Receipt/Tax Invoice...</span>", (string)o["receiptTextLabel"]);
            Assert.Equal("", (string)o["contactPerson"]);
            // Preference enums are written by name, and the running-number key is all lowercase.
            Assert.Equal("ByYear", (string)o["companyPreferences"]["runningnumbertype"]);
            Assert.Equal("Template_A5", (string)o["companyPreferences"]["documentTemplates"]);
        }

        [Fact]
        public void TokenProjections()
        {
            // A tag's token uses the tag text itself as its id.
            Assert.Equal("[{\"id\":\"tax\"}]", J(new List<CompanyTag> { new CompanyTag { Tag = "tax" } }.ToTokenInputJson()).ToString(Newtonsoft.Json.Formatting.None));
            // An empty reference list projects to null, not to an empty list.
            Assert.Null(new List<DocumentReference>().ToObjectList());

            var users = J(new List<User> { new User { Id = 1, Email = "a@b.c" }, new User { Id = 2, Firstname = "Ann", Lastname = "Lee" } }.ToTokenInputJson());
            // A user with no first or last name is named by email, otherwise by first and last
            // name joined with a space. An empty or null last name leaves just the first name,
            // with no trailing space.
            Assert.Equal(new[] { "a@b.c", "Ann Lee" }, users.Select(u => (string)u["name"]));
            Assert.Equal("Ann", (string)J(new User { Firstname = "Ann", Lastname = "" }.ToTokenInputJson())["name"]);
            Assert.Equal("Ann", (string)J(new User { Firstname = "Ann" }.ToTokenInputJson())["name"]);
            // The single-user string is escaped for a JavaScript string literal.
            Assert.StartsWith("{\\\"id\\\":5,\\\"name\\\":\\\"Ann Lee\\\"", new User { Id = 5, Firstname = "Ann", Lastname = "Lee" }.ToTokenInputJsonString());

            var categories = J(new List<ExpenseCategory> { new ExpenseCategory { Id = 3, Name = "Travel", IsShare = true } }.ToTokenInputJson(null));
            // With a null argument, the shared Travel category is allowed and gets sort order 1.
            Assert.Equal((3, "Travel", true, 1), ((int)categories[0]["id"], (string)categories[0]["name"], (bool)categories[0]["isAllow"], (int)categories[0]["sortOrder"]));

            var vendor = new Contact { Id = 8, NameLocal = "Shop", CompanyTaxId = "0105", Branch = "HQ" };
            var vendors = J(new List<Contact> { vendor }.ToTokenInputJson());
            // Contacts project with token type 1 and the tax id. The single-contact string carries
            // only id and name.
            Assert.Equal((8, "Shop", 1, "0105"), ((int)vendors[0]["id"], (string)vendors[0]["name"], (int)vendors[0]["tokenType"], (string)vendors[0]["taxId"]));
            Assert.Equal("{\"id\":8,\"name\":\"Shop\"}", vendor.ToTokenInputJsonString());

            var view = Assert.Single(new List<Contact> { new Contact { Id = 8, NameLocal = "Shop" } }.ToListView(42));
            Assert.Equal((8L, "Shop", 42L), (view.Id, view.NameLocal, view.CompanyId));
        }

        [Fact]
        public void ExpenseTokensCarryMediaReferencesAndVendorType()
        {
            // The receipt file goes under company id 42 in the folder the MediaFolder setting
            // points at, which gives the first expense a thumbnail path.
            string media = Path.Combine(TestServices.Folder, "media" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(media + "42/expense/images");
            File.WriteAllText(media + "42/expense/images/r.png", "png");
            TestServices.SetAppSetting("MediaFolder", media);
            var company = NewCompany();
            // Two references: in one, invoice IV1 refers to expense 1; in the other, expense 1 is
            // itself the document EX1. The first shows up under otherDocuments and the second
            // under allReferences.
            company.DocumentReference.Add(new DocumentReference { ReferenceId = 1, ReferenceDocumentType = DocumentTypes.Expense, DocumentId = 9, DocumentType = DocumentTypes.Invoice, DocumentSerial = "IV1" });
            company.DocumentReference.Add(new DocumentReference { DocumentId = 1, DocumentType = DocumentTypes.Expense, ReferenceId = 9, DocumentSerial = "EX1" });
            var date = new DateTime(2024, 3, 5);
            var expenses = new List<ExpenseList>
            {
                new ExpenseList { Id = 1, ReceiptImage = "r.png", IsTax = true, Value = 100, ValueIncludeVat = 107, PublishedOn = date, Contact = new Contact { Id = 8, NameLocal = "Shop" } },
                new ExpenseList { Id = 2, Vendor = new ExpenseVendor(), Value = 50, PublishedOn = date },
                new ExpenseList { Id = 3, PublishedOn = date }
            };

            var tokens = J(expenses.ToTokenInputJson(company, "m/"));

            Assert.Equal("m/expense/images/thumbs/r.png", (string)tokens[0]["isMedia2S3"]["Thumbnail"]);
            // IsTax makes value the VAT-inclusive 107 rather than Value 100.
            Assert.Equal(107m, (decimal)tokens[0]["value"]);
            Assert.Equal("IV1", (string)tokens[0]["otherDocuments"].Single()["DocumentSerial"]);
            Assert.Equal("EX1", (string)tokens[0]["allReferences"].Single()["DocumentSerial"]);
            // Vendor type follows which party is set: Contact for a contact, Vendor for an
            // ExpenseVendor, Custom when neither is set.
            Assert.Equal(new[] { VendorType.Contact, VendorType.Vendor, VendorType.Custom }, tokens.Select(t => (VendorType)(int)t["vendorType"]));
            // Duration is the month of PublishedOn, a dash, then its year. A missing remark
            // becomes an empty string.
            Assert.Equal(("8", "Shop", "3-2024", ""), ((string)tokens[0]["contactId"], (string)tokens[0]["contactName"], (string)tokens[0]["duration"], (string)tokens[0]["remarks"]));
            // Expense 2 matches neither reference, so its list is empty.
            Assert.Empty(tokens[1]["otherDocuments"]);
        }

        [Fact]
        public void MatchPairsGiveNamesKeysAndJson()
        {
            var date = new DateTime(2024, 3, 5);
            var contact = new Contact { NameLocal = "Shop A" };
            var invoice = new Invoice { Id = 4, DocumentSerial = "IV4", Name = "Job", Value = 10.5m, PublishedOn = date, Contact = contact };
            var pair = J(new[] { invoice }.ToPairItemJson(NewCompany()))[0];
            // An invoice pair uses the serial as key, the contact name as nameValue, the invoice
            // Name as nameKey, type Advance and Value as amount.
            Assert.Equal(("IV4", "Shop A", "Job", FinancialTransactionType.Advance, 10.5m, 4), ((string)pair["key"], (string)pair["nameValue"], (string)pair["nameKey"], (FinancialTransactionType)(int)pair["type"], (decimal)pair["amount"], (int)pair["id"]));
            // GetNameValue on an invoice HTML-encodes its line break, while the expense form below
            // keeps a raw <br/>.
            Assert.Equal("Shop A&lt;br /&gt;Job", invoice.GetNameValue());
            Assert.Equal("Shop A", (string)J(new[] { invoice }.ToSearchResultJson(null))[0]["contactName"]);

            var receipt = new Receipt { Id = 6, DocumentSerial = "RE6", Value = 3m, Contact = contact };
            Assert.Equal("RE6", (string)JToken.Parse(new[] { receipt }.ToTokenInputJsonString(NewCompany()))[0]["key"]);

            var expense = new ExpenseList { Id = 7, DocumentSerial = "EX7", Description = "Taxi", Value = 2m, ExpenseCategory = new ExpenseCategory { Name = "Travel" } };
            Assert.Equal("Travel<br/>Taxi", expense.GetNameValue());
            expense.Contact = contact;
            // With a contact set, the category moves into parentheses after the contact name.
            Assert.Equal("Shop A (Travel)<br/>Taxi", expense.GetNameValue());
            var e = JObject.Parse(expense.ToJSONString());
            Assert.Equal(("EX7", "Shop A (Travel)<br/>Taxi", FinancialTransactionType.Expense, "7"), ((string)e["name1"], (string)e["name2"], (FinancialTransactionType)(int)e["transType"], expense.GetKeyValue()));
            Assert.Throws<NotSupportedException>(() => expense.Render());

            var trans = new MongoStatementTransaction { Date = date, Time = new TimeSpan(14, 30, 0) };
            // The ordering key adds Time to Date, giving one DateTime at half past two in the
            // afternoon.
            Assert.Equal(new DateTime(2024, 3, 5, 14, 30, 0), trans.GetOrderByKeyValue());
        }
    }
}
