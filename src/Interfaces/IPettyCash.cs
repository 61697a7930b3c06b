/*
 * Declares a settable petty cash contract with the same id, company, bank and branch shape, named
 * instead of numbered.
 */
namespace Dallanix.Data.Interfaces
{
    public interface IPettyCash
    {
        long Id { get; set; }
        long CompanyId { get; set; }
        string Name { get; set; }
        int BankId { get; set; }
        string Branch { get; set; }
    }
}
