/*
 * One line of a withholding-tax document: income and tax type, rate, amounts with and without VAT,
 * the withheld figure, discounts and VAT settings. Extra stored elements are ignored.
 */
using MongoDB.Bson.Serialization.Attributes;
using Newtonsoft.Json;

namespace Dallanix.Data.Models.Mongo
{
    [BsonIgnoreExtraElements]
    public class WithholdingTaxItem
    {
        public int no { get; set; }

        public IncomeType IncomeType { get; set; }

        public string Description { get; set; }

        public TaxType TaxType { get; set; }

        public decimal TaxRate { get; set; }

        public decimal TaxAmount { get; set; }

        public decimal TaxAmountNoVat { get; set; }
        
        public decimal Withheld { get; set; }

        public decimal Total { get; set; }

        public bool IsVatInclusive { get; set; }

        public decimal DiscountPerItem { get; set; }

        public decimal DiscountPerItemValue { get; set; }

        public decimal InlineVatValue { get; set; }

        public ProductDiscountTypes ProductDiscountTypes { get; set; }

        public bool IsVat { get; set; }

        /// <summary>
        /// Stored under the element name VATRate. A line without that element reads as rate 0.
        /// </summary>
        [BsonElement("VATRate")]
        [BsonDefaultValue(0)]
        public int VatRate { get; set; }
        public VatTypes VatType { get; set; }
    }
}
