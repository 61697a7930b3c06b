/*
 * Shapes one inventory movement into the same anonymous object in two ways: ToTokenInputJsonString
 * serializes it to text, while ToJson returns the object for a caller to embed and serialize
 * together with other data.
 */
using System;
using System.Linq;
using static Core.Extensions.StringExtensions;
using Core;

namespace Dallanix.Data
{
    public static class ProductInventoryExtensions
    {
        public static string ToTokenInputJsonString(this ProductInventory productInventory)
        {
            // Field names differ from the model: createdDate takes PublishedOn, unit takes
            // Quantity and quantity takes Count. ToJson repeats this same mapping, so both outputs
            // describe a movement identically.
            return CustomJavaScriptSerializer.Serialize(new
            {
                id = productInventory.Id,
                type = productInventory.Type,
                documentSerial = productInventory.DocumentSerial,
                productId = productInventory.ProductId,
                createdDate = productInventory.PublishedOn,
                unitPrice = productInventory.UnitPrice,
                unit = productInventory.Quantity,
                quantity = productInventory.Count,
                remark = productInventory.Remarks,
                reason = productInventory.Reason
            });
        }

        public static object ToJson(this ProductInventory productInventory)
        {
            return new
            {
                id = productInventory.Id,
                type = productInventory.Type,
                documentSerial = productInventory.DocumentSerial,
                productId = productInventory.ProductId,
                createdDate = productInventory.PublishedOn,
                unitPrice = productInventory.UnitPrice,
                unit = productInventory.Quantity,
                quantity = productInventory.Count,
                remark = productInventory.Remarks,
                reason = productInventory.Reason
            };
        }
    }


}
