/*
 * Product line item built on IInlineItem, with an optional id, product type and code, name,
 * description, quantity with unit, unit price and total.
 */
using System;

namespace Dallanix.Data.Interfaces.Document
{
    public interface IProductItem : IInlineItem
    {
        long? Id { get; set; }

        ProductTypes Type { get; set; }

        string ProductCode { get; set; }

        string Name { get; set; }

        string Description { get; set; }

        decimal Quantity { get; set; }

        string UnitName { get; set; }

        decimal PricePerUnit { get; set; }

        /// <summary>
        /// Productg Total with Line item discounts
        /// </summary>
        decimal Total { get; set; }

    }
}
