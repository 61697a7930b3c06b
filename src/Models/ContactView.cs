/*
 * Carries one row of contact data per company listing: names and addresses in local and foreign
 * form, tax and branch identifiers, contact channels, defaults and audit fields, with no behavior
 * of its own.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Dallanix.Data.Models
{
    /// <summary>
    /// Read model over the database view ContactView (mapped by ContactViewConfiguration): the
    /// columns of Contact plus the CompanyId the contact is listed under.
    /// </summary>
    public class ContactView
    {
        /// <summary>
        /// Key marks Id alone as the entity key, so CompanyId is not part of the identity and two
        /// rows that share an Id count as the same entity.
        /// </summary>
        [Key]
        public long Id { get; set; }
        public long CompanyId { get; set; }
        public string ContactCode { get; set; }
        public ContactGroups ContactGroup { get; set; }
        public int ContactType { get; set; }
        public string NameLocal { get; set; }
        public string NameForeign { get; set; }
        public string AddressLocal { get; set; }
        public string AddressLocalLine2 { get; set; }
        public string AddressLocalLine3 { get; set; }
        public string AddressForeign { get; set; }
        public string AddressForeignLine2 { get; set; }
        public string AddressForeignLine3 { get; set; }
        public string ShippingAddress { get; set; }
        public string ZipCode { get; set; }
        public string CompanyTaxId { get; set; }
        public string Branch { get; set; }
        public string BranchForeign { get; set; }
        public string BranchCode { get; set; }
        public string ContactPerson { get; set; }
        public string Email { get; set; }
        public string Phone1 { get; set; }
        public string Phone2 { get; set; }
        public string Phone3 { get; set; }
        public string Fax { get; set; }
        public string Websites { get; set; }
        public string LogoImage { get; set; }
        public string Remarks { get; set; }
        public string InternalNotes { get; set; }
        /// <summary>
        /// Nullable, so a contact may carry no default credit days, while VATRate always has a
        /// value.
        /// </summary>
        public int? DefaultCreditDays { get; set; }
        public int VATRate { get; set; }
        public bool IsActive { get; set; }
        public bool IsDefault { get; set; }
        public bool IsDelete { get; set; }
        /// <summary>
        /// Nullable link to a gallery, null when none is attached.
        /// </summary>
        public long? GalleryId { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }
        public long ModifiedBy { get; set; }
    }
}
