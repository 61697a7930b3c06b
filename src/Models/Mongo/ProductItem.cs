/*
 * Defines the line item stored inside documents, with product, pricing, VAT, unit, stock,
 * expense-account, foreign-currency and partial-payment fields. Attributes map it to MongoDB,
 * dropping null values or skipping fields entirely. SaveUpdateItems ties submitted lines to the
 * company's product catalogue in the relational context. Lines without an Id are matched by name
 * or created as new catalogue products, and in import mode lines with an Id are refreshed from the
 * catalogue. It mutates the items in place, saves each new product at once, and returns only the
 * lines that carry some content.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Bson.Serialization.Options;
using Dallanix.Data.Interfaces.Document;
using LinqKit;

namespace Dallanix.Data.Models.Mongo
{
    /// <summary>
    /// Stored elements with no matching property are ignored on read instead of failing
    /// deserialization.
    /// </summary>
    [BsonIgnoreExtraElements]
    public class ProductItem : IInlineItem, IProductItem
    {
        /// <summary>
        /// BsonIgnoreIfNull leaves these properties out of the stored document when they are null,
        /// so lines without document data carry none of these elements.
        /// </summary>
        [BsonIgnoreIfNull]
        public long? DocumentId { get; set; }

        [BsonIgnoreIfNull]
        public DocumentTypes? DocumentType { get; set; }

        [BsonIgnoreIfNull]
        public string DocumentSerial { get; set; }

        public bool DocumentVatInclusive { get; set; }

        [BsonIgnoreIfNull]
        public DateTime? DocumentPublishedOn { get; set; }

        [BsonIgnoreIfNull]
        public DateTime? DocumentDuedate { get; set; }

        [BsonIgnoreIfNull]
        public decimal? DocumentTotalAfterDiscount { get; set; }

        [BsonIgnoreIfNull]
        public decimal? DocumentExemptAmount { get; set; }

        [BsonIgnoreIfNull]
        public decimal? DocumentVatableAmount { get; set; }

        [BsonIgnoreIfNull]
        public decimal? DocumentVat { get; set; }

        [BsonIgnoreIfNull]
        public decimal? DocumentTotalWithoutVat { get; set; }

        [BsonIgnoreIfNull]
        public decimal? DocumentGrandTotal { get; set; }

        [BsonIgnoreIfNull]
        public long? DocumentReferenceId { get; set; }

        [BsonIgnoreIfNull]
        public decimal? PartialAmount { get; set; }

        /// <summary>
        /// BsonIgnore keeps these account codes out of MongoDB entirely; they exist only in memory
        /// and in other serializations.
        /// </summary>
        [BsonIgnore]
        public string SellChartOfAccountCode { get; set; }

        [BsonIgnore]
        public string BuyChartOfAccountCode { get; set; }

        [BsonIgnoreIfNull()]
        public string ExpenseDescription { get; set; }

        [BsonIgnoreIfNull()]
        public long? ExpenseCategoryId { get; set; }

        [BsonIgnoreIfNull()]
        public string ExpenseCategoryNameLocal { get; set; }

        [BsonIgnoreIfNull()]
        public string ExpenseCategoryNameForeign { get; set; }

        [BsonIgnoreIfNull()]
        public ChartOfAccountId? ExpenseSystemCode { get; set; }

        [BsonIgnoreIfNull()]
        public long? ExpenseDebitId { get; set; }

        [BsonIgnoreIfNull()]
        public ChartOfAccountCategory ExpenseDebitCategory { get; set; }

        [BsonIgnoreIfNull()]
        public string ExpenseDebitCode { get; set; }

        [BsonIgnoreIfNull()]
        public string ExpenseDebitNameLocal { get; set; }

        [BsonIgnoreIfNull()]
        public string ExpenseDebitNameForeign { get; set; }


        [BsonIgnoreIfNull()]
        public long? ExpenseCreditId { get; set; }

        [BsonIgnoreIfNull()]
        public ChartOfAccountCategory ExpenseCreditCategory { get; set; }

        [BsonIgnoreIfNull()]
        public string ExpenseCreditCode { get; set; }

        [BsonIgnoreIfNull()]
        public string ExpenseCreditNameLocal { get; set; }

        [BsonIgnoreIfNull()]
        public string ExpenseCreditNameForeign { get; set; }

        [BsonIgnoreIfNull()]
        public string ExpenseChartOfAccountNameCredit { get; set; }

        [BsonIgnoreIfNull()]
        public string ExpenseItemUUID { get; set; }

        [BsonIgnore()]
        public bool IsAssetExpenseItem { get; set; }

        /// <summary>
        /// Null or 0 means the line has no catalogue product yet; SaveUpdateItems fills it in from
        /// a name match or from a newly created product.
        /// </summary>
        [BsonDefaultValue(null)]
        public long? Id { get; set; }
        
        public int No { get; set; }

        [BsonDefaultValue("")]
        public string ProductCode { get; set; }   //sku code
        
        public string BarCode { get; set; }
        
        public string Name { get; set; }
        
        [BsonDefaultValue("")]
        public string Description { get; set; }

        public decimal PricePerUnit { get; set; }  

        /// <summary>
        /// Original Purpose is decimal but used incorrectly in many places.
        /// </summary>
        public decimal Quantity { get; set; }   

        public decimal DiscountPerItem { get; set; }

        public decimal DiscountPerItemValue { get; set; }

        public decimal InlineVatValue { get; set; }

        public bool IsVat { get; set; }

        /// <summary>
        /// Stored under the element name VATRate; documents without it read as 0.
        /// </summary>
        [BsonElement("VATRate"), BsonDefaultValue(0)]
        public int VatRate { get; set; }

        public ProductTypes Type { get; set; }

        public ProductDiscountTypes ProductDiscountTypes { get; set; }
        
        public decimal Total { get; set; }

        /// <summary>
        /// Also known as OptionalVat
        /// </summary>
        [BsonDefaultValue(false)]
        public bool OutOfScopeVat { get; set; }

        public int UnitId { get; set; }

        public string UnitName { get; set; }

        public int UnitAmount { get; set; }

        /// <summary>
        /// Reads as false when the stored document has no such element.
        /// </summary>
        [BsonDefaultValue(false)]
        public bool HasStock { get; set; }   

        public bool AllowOverSold { get; set; }

        public bool IsBroughtForward { get; set; }

        /// <summary>
        /// Use to mark if the product inventory is to be return to stock section because user have selected to remove the product.
        /// The Api will insert a negative adjustment to revert the effect instead.
        /// </summary>
        public bool returnStock { get; set; }
       
        public bool IsPriceAdjustment { get; set; }

        #region "Brought Forward Hook Fields"
        public ProductTypes OriginalType { get; set; }

        public decimal OriginalPrice { get; set; }

        public decimal OriginalPriceWithVat { get; set; }

        public Int64 BuyChartOfAccountId { get; set; }
        public Int64 SellChartOfAccountId { get; set; }
        #endregion
        #region "Foreign Currency Fields"

        public decimal ForeignPricePerUnit { get; set; }

        public decimal ForeignDiscountPerItem { get; set; }

        public decimal ForeignDiscountPerItemValue { get; set; }

        public decimal ForeignOriginalPrice { get; set; }

        public decimal ForeignOriginalPriceWithVat { get; set; }

        public decimal ForeignTotal { get; set; }
        #endregion

        #region Deprecated Fields

        [Newtonsoft.Json.JsonIgnore, BsonIgnoreIfNull]
        public string TotalString { get; set; }

        [Newtonsoft.Json.JsonIgnore, BsonIgnoreIfNull]
        public string Remarks { get; set; }

        #endregion
        #region "reference field for returning"

        public bool hasReference { get; set; }

        #endregion

        #region "OriginalProductItemType is for External Apps to determine the original Product Type, Can set the fields accordingly"
        [Newtonsoft.Json.JsonIgnore()]
        public ProductTypes? OriginalDallaNixProductType { get; set; }
        #endregion

        #region "For PartialPayment"

        [BsonIgnoreIfNull]
        public decimal? PartialTotal { get; set; }

        /// <summary>
        /// Never stored; of the two partial-payment values only PartialTotal persists.
        /// </summary>
        [BsonIgnore]
        public decimal? PartialRemaining { get; set; }

        #endregion

        /// <summary>
        /// Precondition: the current company must exist in _context, because its CompanyProduct
        /// collection is used for every line that reaches a lookup. The mode matters only for lines
        /// that already carry an Id.
        /// </summary>
        public static List<ProductItem> SaveUpdateItems(CreateUpdateMode _mode, List<ProductItem> _items, InvoicingEntities _context, Company _currentCompany)
        {
            Company myContextCompany = _context.Company.Where(cmp => cmp.Id == _currentCompany.Id).FirstOrDefault();

            _items.ForEach(prod =>
            {
                // Null and 0 both count as no Id. A line without an Id but with a blank name skips
                // this branch and, outside import mode, is left untouched.
                if ((prod.Id == 0 || !prod.Id.HasValue) && prod.Name != null && prod.Name.Trim() != string.Empty)
                {
                    // Matches trimmed, lower-cased names among the company's non-deleted products,
                    // so 'Widget ' and 'widget' find the same entry; catalogue names must be
                    // non-null for ToLower.
                    ProductList product = myContextCompany.CompanyProduct
                        .Select(s => s.ProductList)
                        .Where(a => a.Name.ToLower().Trim() == prod.Name.ToLower().Trim() && a.IsDelete == false)
                        .FirstOrDefault();

                    if(product == null) {

                        // The new product is linked to the company's CompanyProduct, so a later
                        // line with the same name finds it in the lookup above.
                        ProductList newProduct = new ProductList()
                        {
                            Name = prod.Name,
                            Description = prod.Description,
                            UnitPrice = Convert.ToDecimal(prod.PricePerUnit),
                            BarCode = prod.BarCode,
                            Type = ProductTypes.Product
                        };

                        // The product is added to the context set and linked to the company.
                        // SaveChanges runs once per new product, so newProduct.Id holds the stored
                        // key before it is copied onto the line.
                        _context.ProductList.Add(newProduct);
                        myContextCompany.CompanyProduct.Add(new CompanyProduct { CompanyId = myContextCompany.Id, ProductList = newProduct });
                        _context.SaveChanges();

                        prod.Id = newProduct.Id;
                        // A new product has no sub-unit, so only UnitAmount is set here; UnitId
                        // and UnitName keep whatever the line already had.
                        prod.UnitAmount = 1;

                    }
                    else
                    {
                        // Catalogue values override what the line carried for these fields; price,
                        // description and quantity stay as submitted.
                        prod.Id = product.Id;
                        prod.BarCode = product.BarCode;
                        prod.ProductCode = product.ProductCode;
                        prod.Type = product.Type;
                        prod.AllowOverSold = product.AllowOverSold;
                        // UnitId is an int, so the sub-unit id is converted through its string
                        // form. A product without a sub-unit gets 0 and an empty UnitName, and an
                        // id beyond the int range makes int.Parse throw.
                        prod.UnitId = product.ProductSubUnit == null ? 0 : int.Parse(product.ProductSubUnit.Id.ToString());
                        prod.UnitAmount = 1;
                        prod.UnitName = product.ProductSubUnit != null ? product.ProductSubUnit.Name : "";

                    }
                }
                else
                {

                    if (_mode == CreateUpdateMode.Import)
                    {
                        // In import mode, a line with an Id is refreshed from the company's
                        // non-deleted product with that Id. If none matches, the line is left as
                        // it was. That includes a line whose Id is null and whose name is blank.
                        ProductList product = myContextCompany.CompanyProduct
                            .Select(s => s.ProductList)
                            .Where(a => a.Id == prod.Id && a.IsDelete == false)
                            .FirstOrDefault();

                        if (product != null)
                        {
                            prod.BarCode = product.BarCode;
                            prod.ProductCode = product.ProductCode;
                            prod.Type = product.Type;
                            prod.AllowOverSold = product.AllowOverSold;
                            prod.UnitId = product.ProductSubUnit == null ? 0 : int.Parse(product.ProductSubUnit.Id.ToString());
                            prod.UnitAmount = 1;
                            prod.UnitName = product.ProductSubUnit != null ? product.ProductSubUnit.Name : "";
                        }
                    }
                }

            });

            // Returns a new list holding the same, now updated instances. A line is kept if it has
            // a name or description, a quantity other than 1, or a nonzero price. A blank line
            // with quantity 1 and price 0 is dropped, while a nameless line with quantity 2 is
            // kept. A name of only spaces counts as present here.
            return _items.Where(pitem => (pitem.Name != string.Empty && pitem.Name != null)
            || (pitem.Description != string.Empty && pitem.Description != null)
            || pitem.Quantity != 1 || pitem.PricePerUnit != 0).ToList();

        }

    }
}
