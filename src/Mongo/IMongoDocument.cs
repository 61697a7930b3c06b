/*
 * Declares the read-write properties a stored document exposes on top of ISimpleMongoDocument: a
 * serial, dates, issuing company details, contact details, location, monetary totals, VAT and
 * discount settings, and a version number. It holds no logic, so anything that reads or writes
 * these properties depends on each implementing class.
 */
using Dallanix.Data.Interfaces.MongoDocument;
using System;

namespace Dallanix.Data.Mongo
{
    public interface IMongoDocument : ISimpleMongoDocument
    {
        string DocumentSerial { get; set; }
        DateTime CreatedOn { get; set; }
        DateTime ModifiedOn { get; set; }
        DateTime PublishedOn { get; set; }
        DateTime DocumentDate { get; set; }
        long CreatedBy { get; set; }
        /// <summary>
        /// Unlike the other dates, ReferenceDate is nullable, so it can stay unset instead of
        /// holding DateTime's default value.
        /// </summary>
        DateTime? ReferenceDate { get; set; }
        decimal Total { get; set; }
        string Remarks { get; set; }
        bool ShowSignatureOrStamp { get; set; }

        decimal ExemptAmount { get; set; }

        long CompanyId { get; set; }

        string CompanyTaxId { get; set; }

        string CompanyName { get; set; }
        string CompanyNameEn { get; set; }

        string CompanyAddress { get; set; }
        string CompanyAddressEn { get; set; }

        string CompanyAddressLine2 { get; set; }
        string CompanyAddressLine2En { get; set; }

        string CompanyAddressLine3 { get; set; }
        string CompanyAddressLine3En { get; set; }

        string Branch { get; set; }
        string BranchEn { get; set; }

        string CompanyWebsite { get; set; }
        string Phone { get; set; }
        string Mobile { get; set; }
        string Fax { get; set; }

        long ContactId { get; set; }

        string ContactName { get; set; }

        string ContactAddress { get; set; }

        string ContactAddressLine2 { get; set; }

        string ContactAddressLine3 { get; set; }

        string ContactTaxId { get; set; }

        string ContactBranch { get; set; }


        string ContactPerson { get; set; }
        string ContactNumber { get; set; }
        string ContactEmail { get; set; }

        ContactGroups ContactGroup { get; set; }

        string ContactCode { get; set; }

        string ContactShippingAddress { get; set; }
        string ContactFax { get; set; }
        string ContactNumberOffice { get; set; }
        string ContactZipCode { get; set; }
        string Name { get; set; }
        string InternalNotes { get; set; }
        decimal RoundingAdjustment { get; set; }
        decimal VatableAmount { get; set; }
        decimal TotalAfterDiscount { get; set; }

        string Address { get; set; }

        /// <summary>
        /// The three location ids are nullable int, so each can be null independently of the others
        /// and of ZipCode.
        /// </summary>
        int? ProvinceId { get; set; }
        int? AmphurId { get; set; }
        int? DistrictId { get; set; }
        string ZipCode { get; set; }
        /// <summary>
        /// VATRate is an int, while the amounts are decimal, so a fractional rate cannot be stored
        /// here.
        /// </summary>
        int VATRate { get; set; }

        bool IsVat { get; set; }

        bool IsVatInclusive { get; set; }

        /// <summary>
        /// The interface declares IsDicountAsPercentage, DiscountPercentage and Discount side by
        /// side without tying them together.
        /// </summary>
        bool IsDicountAsPercentage { get; set; }

        decimal DiscountPercentage { get; set; }

        decimal Discount { get; set; }

        bool IsReCalculate { get; set; }

        int Version { get; set; }
        string SaleAndPurchaseChannel { get; set; }
    }
}
