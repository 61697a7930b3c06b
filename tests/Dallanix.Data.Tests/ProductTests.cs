/*
 * Tests for products and their units, catalogue matching when document lines and expenses are
 * saved, the inventory record read from Mongo, the inventory summary, list views, VAT type choice
 * and the product picker JSON. The database tests start from TestServices.NewDatabase and then use
 * handlers or InvoicingEntities built without arguments, which see the same data. The other tests
 * build entities in memory and call the extension methods directly.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Dallanix.Data;
using Dallanix.Data.Handlers;
using Dallanix.Data.Models;
using Dallanix.Data.Models.Mongo;
using MongoDB.Bson;
using MongoDB.Driver;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Dallanix.Data.Tests
{
    public class ProductTests
    {
        [Fact]
        public void ProductsAndUnitsAreCreatedFoundAndDeleted()
        {
            // Only the database setup is needed, so its context is disposed at once. The handler
            // made next, with no arguments, reads and writes that database, and its own context
            // does the setup writes.
            TestServices.NewDatabase().Dispose();
            var handler = new ProductDataHandler();
            var db = (InvoicingEntities)handler.Context();
            db.Company.Add(new Company { NameLocal = "Shop", CreatedOn = DateTime.Now });
            db.SaveChanges();
            Company company = db.Company.Single();

            // Three units: box is linked to the company, piece is only shared, and gone is linked
            // but then marked deleted. The flags are set after creation and before the next
            // SaveChanges.
            ProductUnit box = handler.CreateNewProductUnit("Box", company), piece = handler.CreateNewProductUnit("Piece", company);
            ProductUnit gone = handler.CreateNewProductUnit("Gone", company);
            piece.IsShare = true;
            gone.IsDelete = true;
            db.Set<CompanyProductUnit>().Add(new CompanyProductUnit { CompanyId = company.Id, ProductUnitId = box.Id });
            db.Set<CompanyProductUnit>().Add(new CompanyProductUnit { CompanyId = company.Id, ProductUnitId = gone.Id });
            db.SaveChanges();
            company = db.Company.Include(c => c.CompanyProductUnit.Select(u => u.ProductUnit)).Single();
            // The linked unit and the shared but unlinked unit are both found. The linked unit
            // marked deleted is not.
            Assert.Equal("Box", handler.FindProductUnitById(box.Id, company).Name);
            Assert.Equal("Piece", handler.FindProductUnitById(piece.Id, company).Name);
            Assert.Null(handler.FindProductUnitById(gone.Id, company));

            // SubUnitId points at box, so the Find below, with ProductSubUnit included, reads the
            // unit name Box.
            var tea = new ProductList { Name = "Tea", UnitPrice = 20m, SubUnitId = box.Id, SubUnitAmount = 1 };
            Assert.True(handler.CreateNewProduct(tea, company));
            var water = new ProductList { Name = "Water", UnitPrice = 7m, Type = ProductTypes.Product };
            // In Create mode, Save takes several products in one call.
            handler.Save(CreateUpdateMode.Create, water, new ProductList { Name = "Repair", Type = ProductTypes.SERVICE });
            ProductList found = handler.Find(p => p.Id == tea.Id, p => p.ProductSubUnit);
            Assert.Equal(new object[] { "Tea", 20m, "Box" }, new object[] { found.Name, found.UnitPrice, found.ProductSubUnit.Name });
            Assert.Equal(ProductTypes.SERVICE, handler.FindActive(p => p.Name == "Repair").Type);
            Assert.Equal(new[] { "Tea", "Water" }, handler.FindList(p => p.Type != ProductTypes.SERVICE).Select(p => p.Name).OrderBy(n => n).ToArray());

            // After Delete, Water is no longer found, and two products remain: Tea and Repair.
            handler.Delete(water);
            Assert.Null(handler.Find(p => p.Name == "Water"));
            Assert.Equal(2, handler.FindList(p => true).Count);
            handler.Dispose();

            // Update saves a product read through Find.
            var editor = new ProductDataHandler();
            ProductList repair = editor.FindActive(p => p.Name == "Repair");
            repair.UnitPrice = 99m;
            editor.Save(CreateUpdateMode.Update, repair);
            // A third handler reads the price, so the check sees the stored value and not the
            // edited object.
            Assert.Equal(99m, new ProductDataHandler().Find(p => p.Name == "Repair").UnitPrice);
        }

        [Fact]
        public void DocumentLinesResolveToTheCompanysCatalogue()
        {
            // Ids are copied out of the setup context so the second context can find the rows
            // without sharing entities.
            long companyId, teaId, otherTeaId, cupId;
            using (var db = TestServices.NewDatabase())
            {
                var company = new Company { NameLocal = "Shop", CreatedOn = DateTime.Now };
                var other = new Company { NameLocal = "Other", CreatedOn = DateTime.Now };
                var cup = new ProductUnit { Name = "Cup" };
                // Tea is a stock product that allows over-selling and has Cup as its sub unit.
                // oldTea has the same name but is deleted, and Milk belongs only to the other
                // company.
                var tea = new ProductList { Name = "Tea", BarCode = "885", ProductCode = "T1", Type = ProductTypes.Stock, AllowOverSold = true, ProductSubUnit = cup };
                var oldTea = new ProductList { Name = "Tea", BarCode = "old", IsDelete = true };
                var otherTea = new ProductList { Name = "Milk", BarCode = "milk" };
                var travel = new ExpenseCategory { Name = "Travel" };
                db.Company.Add(company); db.Company.Add(other); db.ProductList.Add(tea); db.ProductList.Add(oldTea); db.ProductList.Add(otherTea); db.ExpenseCategory.Add(travel);
                db.SaveChanges();
                // The links need the ids assigned by the first SaveChanges. The deleted oldTea is
                // linked before tea.
                db.Set<CompanyProduct>().Add(new CompanyProduct { CompanyId = company.Id, ProductId = oldTea.Id });
                db.Set<CompanyProduct>().Add(new CompanyProduct { CompanyId = company.Id, ProductId = tea.Id });
                db.Set<CompanyProduct>().Add(new CompanyProduct { CompanyId = other.Id, ProductId = otherTea.Id });
                db.Set<CompanyExpenseCategory>().Add(new CompanyExpenseCategory { CompanyId = company.Id, ExpenseCategoryId = travel.Id });
                db.SaveChanges();
                companyId = company.Id; teaId = tea.Id; otherTeaId = otherTea.Id; cupId = cup.Id;
            }

            using (var ctx = new InvoicingEntities())
            {
                Company current = ctx.Company.Include(c => c.CompanyProduct.Select(p => p.ProductList.ProductSubUnit))
                    .Include(c => c.CompanyExpenseCategory.Select(e => e.ExpenseCategory)).Single(c => c.Id == companyId);
                // Four lines: Tea's name padded and in lowercase, a name the company does not
                // have, an empty name, and a line that gives Tea's id with a different barcode.
                var items = new List<ProductItem>
                {
                    new ProductItem { Name = " tea ", Quantity = 2, PricePerUnit = 30m },
                    new ProductItem { Name = "Milk", Description = "fresh", Quantity = 1, PricePerUnit = 12m },
                    new ProductItem { Name = "", Quantity = 1, PricePerUnit = 0m },
                    new ProductItem { Id = teaId, Name = "Tea", BarCode = "sent", Quantity = 1 }
                };
                var lines = ProductItem.SaveUpdateItems(CreateUpdateMode.Import, items, ctx, current);
                // The empty-name line is dropped, leaving three. The first line resolves to Tea
                // despite the padding and case, not to the deleted product of the same name. It
                // takes barcode, code, type, over-sell flag and the Cup unit from the stored
                // product.
                Assert.Equal(3, lines.Count);
                Assert.Equal(new object[] { teaId, "885", "T1", ProductTypes.Stock, true, (int)cupId, "Cup", 1 },
                    new object[] { lines[0].Id, lines[0].BarCode, lines[0].ProductCode, lines[0].Type, lines[0].AllowOverSold, lines[0].UnitId, lines[0].UnitName, lines[0].UnitAmount });
                // Milk exists only in the other company's catalogue, so a new product is created
                // instead. It takes the line's description, its PricePerUnit as unit price, and
                // type Product.
                Assert.NotEqual(otherTeaId, lines[1].Id);
                long createdId = lines[1].Id.Value;
                ProductList created = ctx.ProductList.AsNoTracking().Single(p => p.Id == createdId);
                Assert.Equal(new object[] { "Milk", "fresh", 12m, ProductTypes.Product }, new object[] { created.Name, created.Description, created.UnitPrice, created.Type });
                // In Import mode, the line with Tea's id gets the stored barcode 885 in place of
                // the one sent.
                Assert.Equal("885", lines[2].BarCode);
                // The created product joins the company's catalogue: the same name again finds it.
                var again = ProductItem.SaveUpdateItems(CreateUpdateMode.Import, new List<ProductItem> { new ProductItem { Name = "milk", Quantity = 1 } }, ctx, current);
                Assert.Equal(createdId, again.Single().Id);
                // One link row joins the created product to the company, so the second import
                // added no further link.
                Assert.Equal(1, ctx.Set<CompanyProduct>().Count(p => p.CompanyId == companyId && p.ProductId == createdId));

                var kept = ProductItem.SaveUpdateItems(CreateUpdateMode.Update, new List<ProductItem> { new ProductItem { Id = teaId, Name = "Tea", BarCode = "sent" } }, ctx, current);
                // In Update mode the sent barcode is kept, unlike in the Import case above.
                Assert.Equal("sent", kept.Single().BarCode);

                var expenses = ExpenseItem.SaveUpdateItems(new List<ExpenseItem> { new ExpenseItem { Description = "Taxi" }, new ExpenseItem { Description = "" }, new ExpenseItem() }, ctx, current);
                // Expense lines with an empty or missing description are dropped.
                Assert.Equal("Taxi", expenses.Single().Description);

                var known = new ExpenseCategory { Id = -1, Name = " travel " };
                // A name that matches an existing category once trimmed and compared without case
                // returns null. It also writes the existing category's id over the -1.
                Assert.Null(ExpenseCategory.SaveUpdateItem(known, ctx, current));
                Assert.Equal(current.CompanyExpenseCategory.Single().ExpenseCategoryId, known.Id);
                var typed = new ExpenseCategory { Id = -1, Name = "Meals" };
                // An unknown name creates a category, and its new id is written back onto the
                // object passed in.
                ExpenseCategory.SaveUpdateItem(typed, ctx, current);
                long mealsId = typed.Id;
                Assert.Equal("Meals", ctx.ExpenseCategory.AsNoTracking().Single(e => e.Id == mealsId).Name);
                // The new category joins the company: the same name again finds it.
                var meals = new ExpenseCategory { Id = -1, Name = "meals" };
                ExpenseCategory.SaveUpdateItem(meals, ctx, current);
                Assert.Equal(mealsId, meals.Id);
                // One Meals row exists, so the second call created no duplicate.
                Assert.Equal(1, ctx.ExpenseCategory.Count(e => e.Name == "Meals"));
            }
        }

        [Fact]
        public void InventoryRecordIsReadFromTheLedgerMongoContext()
        {
            // The records are written straight to the ProductInventory collection, which the
            // handler then reads.
            var mongo = TestServices.NewMongo();
            var collection = mongo.Database.GetCollection<MongoProductInventory>("ProductInventory");
            // PublishedOn is built as UTC so it compares equal to the value read back, which the
            // driver returns in UTC by default. The decimal fields check that values such as
            // 12.345 come back unchanged.
            var record = new MongoProductInventory { CompanyId = 1, ProductId = 5, ProductName = "Tea", Type = InventoryType.PURCHASE, UnitPrice = 12.345m, Quantity = 3m, StockOnHand = 10.5m, UnitMultiplier = 12m, Warehouse = 2, PublishedOn = new DateTime(2024, 3, 2, 0, 0, 0, DateTimeKind.Utc) };
            collection.InsertOne(record);
            collection.InsertOne(new MongoProductInventory { CompanyId = 1, ProductId = 6 });
            // An older record without Warehouse and DocumentSerial reads back with their defaults.
            var older = new MongoProductInventory { Id = ObjectId.GenerateNewId(), ProductId = 7, Type = InventoryType.SALES }.ToBsonDocument();
            older.Remove("Warehouse");
            older.Remove("DocumentSerial");
            mongo.Database.GetCollection<BsonDocument>("ProductInventory").InsertOne(older);

            var handler = new ProductInventoryMongoDataHandler(mongo);
            MongoProductInventory found = handler.FindDocument(record.Id);
            Assert.Equal(new object[] { 5L, "Tea", InventoryType.PURCHASE, 12.345m, 3m, 10.5m, 12m, 2, record.PublishedOn },
                new object[] { found.ProductId, found.ProductName, found.Type, found.UnitPrice, found.Quantity, found.StockOnHand, found.UnitMultiplier, found.Warehouse, found.PublishedOn });
            MongoProductInventory old = handler.FindDocument(older["_id"].AsObjectId);
            // The missing fields read back as Warehouse 1 and an empty DocumentSerial instead of
            // failing the read.
            Assert.Equal(new object[] { 7L, InventoryType.SALES, 1, "" }, new object[] { old.ProductId, old.Type, old.Warehouse, old.DocumentSerial });
            // An unknown id gives null, not an exception.
            Assert.Null(handler.FindDocument(ObjectId.GenerateNewId()));
            handler.Dispose();
        }

        /// <summary>
        /// Builds one inventory row for the summary test, with Amount as the quantity and UnitPrice
        /// as the price.
        /// </summary>
        static ProductInventory Row(long productId, InventoryType type, decimal amount, decimal price, bool deleted = false)
        {
            return new ProductInventory { ProductId = productId, Type = type, Amount = amount, UnitPrice = price, IsDelete = deleted };
        }

        [Fact]
        public void InventorySummaryAveragesPurchasesAndCountsStockInMainUnits()
        {
            var product = new ProductList { Id = 7, SubUnitAmount = 2 };
            // Only rows for product 7 that are not deleted count. The purchase, opening stock and
            // purchase receipt rows give 20 units in, and the sales and delivery order rows 6 out.
            // The StockIncreased row, the deleted purchase and the product 8 row change neither
            // figure.
            product.ProductInventory = new List<ProductInventory>
            {
                Row(7, InventoryType.PURCHASE, 10, 5), Row(7, InventoryType.OPENING_STOCK, 6, 8), Row(7, InventoryType.PURCHASE_RECEIPT, 4, 2),
                Row(7, InventoryType.SALES, 4, 9), Row(7, InventoryType.DELIVERY_ORDER, 2, 9), Row(7, InventoryType.StockIncreased, 50, 1),
                Row(7, InventoryType.PURCHASE, 100, 1, deleted: true), Row(8, InventoryType.PURCHASE, 100, 1)
            };
            var summary = product.inventorySummary(new Company { Id = 1 });
            Assert.Equal(5.3m, summary.averageBuyPrice);   // (50 + 48 + 8) / 20
            // The divisor is SubUnitAmount 2, which gives the stock in main units.
            Assert.Equal(7m, summary.remainingStock);     // (20 - 6) / 2

            product.ProductInventory = new List<ProductInventory> { Row(7, InventoryType.SALES, 3, 9) };
            // With only a sales row there is no purchase to average, so the price is 0 rather than
            // a division by zero.
            Assert.Equal(0m, product.inventorySummary(new Company { Id = 1 }).averageBuyPrice);
            product.ProductInventory = new List<ProductInventory>();
            // With no rows at all, the summary itself is null.
            Assert.Null(product.inventorySummary(new Company { Id = 1 }));
        }

        [Fact]
        public void ListViewAndDefaultProduct()
        {
            var product = new ProductList { Id = 3, Name = "Tea", Type = ProductTypes.Product, BuyPrice = 4m, UnitPrice = 6m, VatRate = 7, BuyVatRate = 7, IsBuyVat = true, SubUnitId = 2 };
            // ToListView copies the fields shown and puts the given company id, 42, on the view.
            // Type comes out as its int value.
            ProductListView view = product.ToListView(42);
            Assert.Equal(new object[] { 3L, (int)ProductTypes.Product, "Tea", 4m, 6m, 7, 7, true, 2L, 42L },
                new object[] { view.Id, view.Type, view.Name, view.BuyPrice, view.UnitPrice, view.VatRate, view.BuyVatRate, view.IsBuyVat, view.SubUnitId, view.CompanyId });

            // The default product is a stock item with no unit chosen.
            var d = ProductList.GetDefault();
            Assert.Equal(ProductTypes.Stock, d.Type);
            Assert.Null(d.MainUnitId);
            Assert.Null(d.SubUnitId);
        }

        [Theory]
        [InlineData(false, 7, VatTypes.NonVatInclusive)]
        [InlineData(true, 7, VatTypes.VatInclusive)]
        [InlineData(false, 0, VatTypes.NonVat)]
        [InlineData(true, 0, VatTypes.ZeroVat)]
        public void VatTypeFollowsFlagAndRate(bool isVat, int rate, VatTypes expected)
        {
            var company = new Company { Id = 1 };
            // For the sell type, the flag on with a positive rate gives VatInclusive and the flag
            // off gives NonVatInclusive. With rate 0, the flag picks ZeroVat or NonVat.
            Assert.Equal(expected, new ProductListView { IsVat = isVat, VatRate = rate }.GetSellVatType(company));
            // The sell fields get the opposite values, so for the row false with rate 7 they are
            // IsVat true and VatRate 0. The buy result must therefore come from IsBuyVat and
            // BuyVatRate alone.
            Assert.Equal(expected, new ProductListView { IsBuyVat = isVat, BuyVatRate = rate, IsVat = !isVat, VatRate = 7 - rate }.GetBuyVatType(company));
        }

        [Fact]
        public void BuyVatTypeTakesMissingRateAsZero()
        {
            // A null BuyVatRate with the flag off gives NonVat, as rate 0 would.
            Assert.Equal(VatTypes.NonVat, new ProductListView { IsBuyVat = false, BuyVatRate = null }.GetBuyVatType(new Company()));
        }

        [Fact]
        public void ProductPickerJsonSwitchesToMainUnitAndBuyPriceOnBuys()
        {
            var box = new ProductUnit { Id = 1, Name = "Box" };
            var piece = new ProductUnit { Id = 2, Name = "Piece" };
            var stock = new ProductList { Id = 5, Name = "Pen <b>", BarCode = "885", ProductCode = "P&1", Type = ProductTypes.Stock, UnitPrice = 10m, BuyPrice = 6m,
                MainUnitId = 1, ProductMainUnit = box, MainUnitAmount = 12, SubUnitAmount = 1, ProductSubUnit = piece, SubUnitId = 2 };
            var service = new ProductList { Id = 6, Name = "Repair", Type = ProductTypes.SERVICE, UnitPrice = 50m, BuyPrice = 30m };
            var products = new List<ProductList> { stock, service };

            // On BUY, the stock product uses its main unit Box: id 1, MainUnitAmount 12 as
            // valuePerUnit, and BuyPrice 6 as price.
            var buy = products.ToTokenInputJson(FinancialActions.BUY, new PackageConfiguration()).Select(JObject.FromObject).ToList();
            Assert.Equal(new object[] { "Box", 1L, 12L, 6m }, new object[] { (string)buy[0]["unit"], (long)buy[0]["unitId"], (long)buy[0]["valuePerUnit"], (decimal)buy[0]["price"] });
            // The display text HTML-encodes the name and the product code, joins name and barcode
            // with a dash, and puts the code in its own div.
            Assert.Equal("<span>Pen &lt;b&gt; - 885 <div class='suggest-product-code'>P&amp;1</div></span>", (string)buy[0]["toString"]);
            // The service has no unit, so unit is empty and unitId 0. Its price is its UnitPrice
            // of 50.
            Assert.Equal(new object[] { "", 0L, 50m }, new object[] { (string)buy[1]["unit"], (long)buy[1]["unitId"], (decimal)buy[1]["price"] });

            // On a sell action with a null configuration, the sub unit Piece is used, with
            // SubUnitAmount 1 and the sell price 10.
            var sell = JObject.FromObject(products.ToTokenInputJson(FinancialActions.Receivable, null)[0]);
            Assert.Equal(new object[] { "Piece", 2L, 1L, 10m }, new object[] { (string)sell["unit"], (long)sell["unitId"], (long)sell["valuePerUnit"], (decimal)sell["price"] });

            // The plain string form leaves the name unencoded and omits the product code. A
            // product without a barcode shows only its name.
            var text = JArray.Parse(products.ToTokenInputJsonString());
            Assert.Equal("Pen <b> - 885", (string)text[0]["toString"]);
            Assert.Equal("Repair", (string)text[1]["toString"]);
        }

        [Fact]
        public void UnitInventoryAndCategoryJson()
        {
            Assert.Equal("{\"id\":2,\"name\":\"Piece\"}", new ProductUnit { Id = 2, Name = "Piece" }.ToTokenInputJsonString());
            Assert.Equal("Box", (string)JObject.FromObject(new List<ProductUnit> { new ProductUnit { Id = 1, Name = "Box" } }.ToTokenInputJson()[0])["name"]);
            // The inventory JSON puts Quantity under unit, Count under quantity, and Type as its
            // int value.
            var json = JObject.Parse(new ProductInventory { Id = 9, Type = InventoryType.SALES, Quantity = 12, Count = 3 }.ToTokenInputJsonString());
            Assert.Equal(new object[] { 12m, 3m, (int)InventoryType.SALES }, new object[] { (decimal)json["unit"], (decimal)json["quantity"], (int)json["type"] });
            Assert.Equal("{\"id\":4,\"name\":\"Drinks\"}", new ProductCategory { Id = 4, Name = "Drinks" }.ToTokenInputJsonString());
            // The category list form trims the name.
            Assert.Equal("Drinks", (string)JObject.FromObject(new List<ProductCategory> { new ProductCategory { Id = 4, Name = " Drinks " } }.ToTokenInputJson()[0])["name"]);
        }
    }
}
