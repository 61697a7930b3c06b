/*
 * Turns a list of Contact records into ContactView objects for display, copying each field across
 * one-for-one except the company id, which the caller supplies.
 */
using System.Collections.Generic;
using System.Linq;
using Dallanix.Data.Models;

namespace Dallanix.Data.Extensions
{
    public static class ContactExtension
    {
        /// <summary>
        /// Builds a new list right away rather than a lazy query, with the views in the same order
        /// as the input; an empty list gives an empty list. CompanyId is set from currentCompanyId
        /// for every view, so all results carry the caller's company id no matter which company
        /// each contact belongs to.
        /// </summary>
        public static List<ContactView> ToListView(this List<Contact> contacts, long currentCompanyId)
        {
            return contacts.Select(c => new ContactView
            {
                Id = c.Id,
                NameLocal = c.NameLocal,
                NameForeign = c.NameForeign,
                AddressLocal = c.AddressLocal,
                AddressForeign = c.AddressForeign,
                AddressLocalLine2 = c.AddressLocalLine2,
                AddressForeignLine2 = c.AddressForeignLine2,
                AddressLocalLine3 = c.AddressLocalLine3,
                AddressForeignLine3 = c.AddressForeignLine3,
                Branch = c.Branch,
                BranchForeign = c.BranchForeign,
                CompanyTaxId = c.CompanyTaxId,
                Fax = c.Fax,
                Phone1 = c.Phone1,
                Phone2 = c.Phone2,
                Phone3 = c.Phone3,
                Websites = c.Websites,
                CreatedOn = c.CreatedOn,
                ModifiedOn = c.ModifiedOn,
                ModifiedBy = c.ModifiedBy,
                IsDelete = c.IsDelete,
                IsDefault = c.IsDefault,
                LogoImage = c.LogoImage,
                DefaultCreditDays = c.DefaultCreditDays,
                VATRate = c.VATRate,
                Email = c.Email,
                ContactPerson = c.ContactPerson,
                IsActive = c.IsActive,
                ContactType = c.ContactType,
                Remarks = c.Remarks,
                GalleryId = c.GalleryId,
                BranchCode = c.BranchCode,
                CompanyId = currentCompanyId,
                ContactCode = c.ContactCode,
                InternalNotes = c.InternalNotes,
                ShippingAddress = c.ShippingAddress,
                ContactGroup = c.ContactGroup,
                ZipCode = c.ZipCode,
            }).ToList();
        }
    }
}
