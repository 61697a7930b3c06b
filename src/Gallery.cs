/*
 * Gallery entity holding a name and a short description, with inverse collections for the document
 * and record types that reference a gallery row.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using Dallanix.Data.Models;

namespace Dallanix.Data
{
    public class Gallery
    {
        /// <summary>
        /// The constructor leaves every collection null; they are virtual, so they are filled only
        /// by lazy or eager loading, or when code assigns them.
        /// </summary>
        public Gallery()
        {
        }

        [Key]
        [Column(Order = 0)]
        public long Id { get; set; }
        /// <summary>
        /// Stored in a text column with no length attribute, unlike Description, which validation
        /// caps at 255 characters.
        /// </summary>
        [Column(TypeName = "text")]
        public string Name { get; set; }
        [StringLength(255)]
        public string Description { get; set; }

        public virtual ICollection<BillingNote> BillingNote { get; set; }
        public virtual ICollection<Company> Company { get; set; }
        /// <summary>
        /// ExpenseList is the inverse of ExpenseList.Gallery, which convention pairs with that
        /// entity's GalleryId.
        /// </summary>
        public virtual ICollection<ExpenseList> ExpenseList { get; set; }
        public virtual ICollection<Invoice> Invoice { get; set; }
        public virtual ICollection<CashInvoice> CashInvoice { get; set; }
        public virtual ICollection<ProductList> ProductList { get; set; }
        public virtual ICollection<PurchaseOrder> PurchaseOrder { get; set; }
        public virtual ICollection<Quotation> Quotation { get; set; }
        public virtual ICollection<WithholdingTax> WithholdingTax { get; set; }
        public virtual ICollection<Media> Media { get; set; }
        public virtual ICollection<Purchase> Purchase { get; set; }
        public virtual ICollection<CreditNote> CreditNote { get; set; }
        public virtual ICollection<DebitNote> DebitNote { get; set; }
        public virtual ICollection<Receipt> Receipt { get; set; }
        public virtual ICollection<JournalEntry> JournalEntry { get; set; }
        public virtual ICollection<ReceivableInvoice> ReceivableInvoice { get; set; }
        public virtual ICollection<SupplierInvoice> SupplierInvoice { get; set; }
    }
}
