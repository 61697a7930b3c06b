/*
 * Entity mapping of a contact with local and foreign names and addresses, tax and branch details,
 * and status flags. It has no CompanyId. Companies reach it through CompanyContacts rows, and each
 * document collection is the inverse end of a document's link to the contact. Program adds a
 * contact on its own with only a name, email, dates and IsActive set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Dallanix.Data.Models;

namespace Dallanix.Data
{
    /// <summary>
    /// A customer or vendor. Companies share contacts through CompanyContacts; the collections are
    /// the inverse ends of the document links mapped in InvoicingEntities. ContactView carries the
    /// same columns.
    /// </summary>
    public class Contact
    {
        /// <summary>
        /// Generated on Add; Program prints it after saving.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        public long Id { get; set; }

        public string ContactCode { get; set; }
        /// <summary>
        /// ContactGroup is an enum, while ContactType is a plain int.
        /// </summary>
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
        /// Nullable, so a contact can have no default credit term, unlike the non-nullable VATRate.
        /// </summary>
        public int? DefaultCreditDays { get; set; }
        public int VATRate { get; set; }
        /// <summary>
        /// Three independent flags; IsDelete is a stored flag rather than a removal of the row.
        /// </summary>
        public bool IsActive { get; set; }
        public bool IsDefault { get; set; }
        public bool IsDelete { get; set; }
        public long? GalleryId { get; set; }
        public DateTime CreatedOn { get; set; }
        /// <summary>
        /// Both dates are non-nullable, so Program sets CreatedOn and ModifiedOn itself on Add.
        /// </summary>
        public DateTime ModifiedOn { get; set; }
        /// <summary>
        /// A non-nullable long, so it is 0 when left unset, as in Program.
        /// </summary>
        public long ModifiedBy { get; set; }

        /// <summary>
        /// The link rows that tie this contact to companies; the other end is
        /// Company.CompanyContact.
        /// </summary>
        public virtual ICollection<CompanyContacts> CompanyContact { get; set; }

        public virtual ICollection<Quotation> Quotation { get; set; }
        public virtual ICollection<BillingNote> BillingNote { get; set; }
        public virtual ICollection<ReceivableInvoice> ReceivableInvoice { get; set; }
        public virtual ICollection<Invoice> Invoice { get; set; }
        public virtual ICollection<CashInvoice> CashInvoice { get; set; }
        public virtual ICollection<Receipt> Receipt { get; set; }
        public virtual ICollection<PurchaseOrder> PurchaseOrder { get; set; }
        public virtual ICollection<Purchase> Purchase { get; set; }
        public virtual ICollection<DebitNote> DebitNote { get; set; }
        public virtual ICollection<CreditNote> CreditNote { get; set; }
        public virtual ICollection<WithholdingTax> WithholdingTax { get; set; }
        public virtual ICollection<ExpenseList> ExpenseList { get; set; }
    }
}
