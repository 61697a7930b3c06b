/*
 * Stores a withholding-tax document: the payer entity type, the withheld items with their total,
 * and the payment kind and fund amounts. Two static helpers decide the entity type. One forces an
 * existing document to Juristic, and the other classifies a vendor by legal-form markers in its
 * name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Driver;
using MongoDB.Driver.GridFS;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Core;
using Dallanix.Data.Mongo;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using System.Linq;
using System.Text.RegularExpressions;

namespace Dallanix.Data.Models.Mongo
{
    [Serializable]
    [BsonIgnoreExtraElements]
    public class TaxDocument : BaseMongoDocument
    {
        [DisplayFormat(DataFormatString = "{0:dd/mm/yyyy}",
                       ApplyFormatInEditMode = true)]
        [DataType(DataType.Date)]
        public Entity Entity { get; set; }

        public List<WithholdingTaxItem> WithholdingTaxItems { get; set; }

        public decimal TotalTaxWithheld { get; set; }

        public TaxPayments? TaxPayment { get; set; }

        public string TaxPaymentOthers { get; set; }

        public string ProvidentFundNumber { get; set; }

        public decimal? ProvidentFundAmount { get; set; }

        public decimal? SocialSecurityAmount { get; set; }

        /// <summary>
        /// These lowercase properties are stored under lowercase element names, separate from
        /// MongoDocument's UseInlineVat and UseInlineDiscount. BSON element names match by exact
        /// case.
        /// </summary>
        [BsonDefaultValue(false)]
        public bool useInlineVat { get; set; }

        [BsonDefaultValue(false)]
        public bool useInlineDiscount { get; set; }
        public string textOther { get; set; }
        public ProductDiscountTypes DocumentDiscountTypes { get; set; }

        [JsonIgnore]
        [BsonIgnoreIfNull]
        public string Income { get; set; }

        [JsonIgnore]
        [BsonIgnoreIfNull]
        public decimal IncomeNoVat { get; set; }

        #region HELPERS
        /// <summary>
        /// Changes the passed instance in place and returns that same object, so the caller's
        /// reference sees the change. A null argument throws.
        /// </summary>
        public static TaxDocument GetUpgradeWithholdingTax(TaxDocument currentDocument)
        {
            currentDocument.Entity = Entity.Juristic;
            return currentDocument;
        }
        /// <summary>
        /// Matches case-insensitive Thai and English legal-form markers, so "ABC Co.,Ltd" gives
        /// Juristic and any name with no marker gives Layperson. A null name throws. A marker
        /// next to a Latin letter is part of another word ("rop" in "Property") and does not count.
        /// </summary>
        public static Entity GetVendorEntity(string name)
        {
            // Any stops at the first marker that matches, and the pattern is rebuilt on each call.
            // Regex.Escape makes the dots in Co.,Ltd literal. The lookarounds test only a-z
            // letters, which IgnoreCase widens to A-Z, so digits, spaces, punctuation or Thai
            // letters beside a marker still allow a match. For example, Thai Dance Association
            // gives Juristic. XYZ Ltd gives Layperson, because Ltd alone is not in the list.
            if (new[] {
                        "ห้างหุ้นส่วนสามัญนิติบุคคล",
                        "registered ordinary partnership",
                        "หสน",
                        "rop",

                        "ห้างหุ้นส่วนจำกัด",
                        "limited partnership",
                        "หจก",
                        "part.,ltd",

                        "จำกัด",
                        "Company Limited",
                        "Co.,Ltd",
                        "Co., Ltd",
                        "บจก",

                        "มูลนิธิ",
                        "Foundation",

                        "สมาคม",
                        "Association" }.Any(p => Regex.IsMatch(name, "(?<![a-z])" + Regex.Escape(p) + "(?![a-z])", RegexOptions.IgnoreCase)))
            {
                return Entity.Juristic;
            }
            else
            {
                return Entity.Layperson;
            }
        }
        #endregion
    }
}
