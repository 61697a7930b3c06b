/*
 * Turns product rows into anonymous objects for a token-input product search, choosing for each
 * product which unit, unit id, quantity per unit and price to show. ToTokenInputJson returns the
 * objects for the caller to serialize and builds an HTML-encoded display string.
 * ToTokenInputJsonString serializes a smaller shape itself, with a plain-text display string. Both
 * walk the list once and keep its order, so an empty list gives an empty result.
 */
using Core;
using Core.Extensions;
using Core.Util;
using Dallanix.Data.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Net;
using static Core.Extensions.StringExtensions;

namespace Dallanix.Data
{
    public static class ListProductListExtensions
    {
        // for product search only
        public static List<object> ToTokenInputJson(this List<ProductList> products, FinancialActions? financialAction, PackageConfiguration packageConfiguration)
        {
            var response = new List<object>();
            foreach (var product in products)
            {
                // The defaults describe the sale side: the sub unit, the selling price, and a unit
                // id of 0 when the product has no sub unit. The quantity per unit is cast to long,
                // which drops any fractional part.
                decimal? price = product.UnitPrice;
                String unit = product.ProductSubUnit != null ? product.ProductSubUnit.Name : String.Empty;
                long? unitId = product.SubUnitId.HasValue ? product.SubUnitId : 0;
                long? valuePerUnit = (long)product.SubUnitAmount;

                // if it's not a service, and the financial action is a buy
                if (product.Type != ProductTypes.SERVICE)
                {
                    // Only a non-service product with the BUY action switches to the main unit and
                    // the buy price. Services, and any other or null action, keep the sub unit
                    // defaults. Example: with MainUnitAmount 1 and BUY, valuePerUnit becomes 1 and
                    // price becomes BuyPrice. The main unit id is copied as is, without the 0
                    // default, so it can be null.
                    if (financialAction == FinancialActions.BUY)
                    {
                        unit = product.ProductMainUnit != null ? product.ProductMainUnit.Name : String.Empty;
                        unitId = product.MainUnitId;
                        valuePerUnit = (long)product.MainUnitAmount;
                        price = product.BuyPrice;
                    }
                }

                // The display string HTML-encodes the name (shortened to 40), the barcode and the
                // product code before wrapping them in markup. A null or empty barcode or product
                // code is left out, and the code is shown in its own div inside the span.
                response.Add(new
                {
                    id = product.Id,
                    productType = product.Type,
                    name = product.Name,
                    barcode = product.BarCode,
                    toString = "<span>"
                          + WebUtility.HtmlEncode(product.Name.ShortenTo(40))
                          + (product.BarCode != String.Empty && product.BarCode != null ? " - " + WebUtility.HtmlEncode(product.BarCode) : "")
                          + (product.ProductCode != String.Empty && product.ProductCode != null ?
                            " <div class='suggest-product-code'>" + WebUtility.HtmlEncode(product.ProductCode) + "</div></span>" :
                            "</span>"),
                    description = product.Description,
                    priceBeforeVat = product.UnitPrice,
                    buyPriceBeforeVat = product.BuyPrice,
                    price = price,
                    categoryId = product.CategoryId,
                    hasStockLevel = product.HasStock,
                    vat = product.IsVat,

                    mainUnitAmount = product.MainUnitAmount,
                    subUnitAmount = product.SubUnitAmount,
                    mainUnitId = product.MainUnitId,
                    subUnitId = product.SubUnitId,

                    mainUnit = product.ProductMainUnit != null ? product.ProductMainUnit.Name : String.Empty,
                    subUnit = product.ProductSubUnit != null ? product.ProductSubUnit.Name : String.Empty,
                    unit = unit,
                    unitId = unitId,
                    valuePerUnit = valuePerUnit,
                    productCode = product.ProductCode,
                    allowOverSold = product.AllowOverSold,
                });
            }
            return response;
        }

       
        // for product search only
        public static string ToTokenInputJsonString(this List<ProductList> products)
        {
            var response = new List<object>();
            foreach (var product in products)
            {
                // Here toString is plain text: the shortened name, plus " - " and the barcode when
                // a barcode exists. The value field repeats the name.
                response.Add(new
                {
                    id = product.Id,
                    name = product.Name,
                    value = product.Name,
                    toString = product.BarCode == String.Empty || product.BarCode == null ?
                            product.Name.ShortenTo(40) :
                            (product.Name.ShortenTo(40) + " - " + product.BarCode),
                    description = product.Description,
                    barcode = product.BarCode,
                    price = product.UnitPrice,
                    unit = product.UnitMeasurement,
                    weight = product.UnitWeight,
                    categoryId = product.CategoryId
                });
            }

            return CustomJavaScriptSerializer.Serialize(response);
        }
    }
}
