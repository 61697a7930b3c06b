/*
 * Entity that carries an optional supplier invoice status.
 */
namespace Dallanix.Data.Interfaces
{
    public interface IHasSupplierInvoice
    {
        SupplierInvoiceStatus? SupplierInvoiceStatus { get; set; }
    }
}
