/*
 * Entity mapping of a company, the row that documents, links and settings refer to by Id. Two
 * one-to-one navigations, CompanyPreferences and PayrollPreferences, hang on the same key. The
 * remaining members are virtual collections, one per related table, which EF fills from each
 * child's CompanyId. Program saves a Company with its CompanyPreferences set in the same object
 * and later reloads it with Include to read them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Dallanix.Data.Models;

namespace Dallanix.Data
{
    /// <summary>
    /// A company (the tenant): every document, contact link, product link and setting row hangs on
    /// its Id. CompanyPreferences and PayrollPreferences share that key one to one.
    /// </summary>
    public class Company
    {
        /// <summary>
        /// Generated by the database on Add; callers such as Program read it back after saving.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        public long Id { get; set; }

        public CompanyTypeEnum CompanyType { get; set; }

        public string NameLocal { get; set; }
        public string NameForeign { get; set; }
        public string AddressLocal { get; set; }
        public string AddressLocalLine2 { get; set; }
        public string AddressLocalLine3 { get; set; }
        public string AddressForeign { get; set; }
        public string AddressForeignLine2 { get; set; }
        public string AddressForeignLine3 { get; set; }
        public string CompanyTaxId { get; set; }
        public string Branch { get; set; }
        public string BranchForeign { get; set; }
        public string ContactPerson { get; set; }
        public string Phone1 { get; set; }
        public string Phone2 { get; set; }
        public string Phone3 { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string Websites { get; set; }
        public string Remarks { get; set; }
        public string LogoImage { get; set; }
        /// <summary>
        /// An int; Company has no separate VAT flag.
        /// </summary>
        public int VATRate { get; set; }
        public DateTime CreatedOn { get; set; }

        /// <summary>
        /// Foreign key of Gallery.Company.
        /// </summary>
        public long? GalleryId { get; set; }

        /// <summary>
        /// Shares this company's key: CompanyPreferences.CompanyId is both its key and its foreign
        /// key to Company, so there is at most one per company.
        /// </summary>
        public virtual CompanyPreferences CompanyPreferences { get; set; }
        public virtual PayrollPreferences PayrollPreferences { get; set; }

        /// <summary>
        /// Document collections, one per document type. They are virtual, so EF can load them
        /// lazily through proxies or eagerly with Include.
        /// </summary>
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
        public virtual ICollection<CompanySubscription> CompanySubscription { get; set; }
        public virtual ICollection<DocumentReference> DocumentReference { get; set; }
        public virtual ICollection<Media> Media { get; set; }
        public virtual ICollection<ProductInventory> ProductInventory { get; set; }
        public virtual ICollection<CompanyTag> CompanyTag { get; set; }
        /// <summary>
        /// Filled from BankAccount.CompanyId; Program includes this collection before passing the
        /// company to SaveUpdateBankAccount.
        /// </summary>
        public virtual ICollection<BankAccount> BankAccount { get; set; }
        public virtual ICollection<ReconciledDocument> ReconciledDocument { get; set; }
        /// <summary>
        /// Link rows through which companies share contacts; the other end is
        /// Contact.CompanyContact.
        /// </summary>
        public virtual ICollection<CompanyContacts> CompanyContact { get; set; }
        /// <summary>
        /// Products, units, categories and stock reach a company through these link tables rather
        /// than a CompanyId on the product itself.
        /// </summary>
        public virtual ICollection<CompanyProduct> CompanyProduct { get; set; }
        public virtual ICollection<CompanyProductUnit> CompanyProductUnit { get; set; }
        public virtual ICollection<CompanyProductCategory> CompanyProductCategory { get; set; }
        public virtual ICollection<CompanyProductStockOnHand> CompanyProductStockOnHand { get; set; }
        public virtual ICollection<CompanyUser> CompanyUser { get; set; }
        public virtual ICollection<CompanyExpenseCategory> CompanyExpenseCategory { get; set; }
    }
}
