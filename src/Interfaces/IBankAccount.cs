/*
 * Declares a fully settable bank account contract, with long record and company ids but an int
 * bank id.
 */
namespace Dallanix.Data.Interfaces
{
    public interface IBankAccount
    {
        long Id { get; set; }
        long CompanyId { get; set; }
        string AccountNumber { get; set; }
        int BankId { get; set; }
        string Branch { get; set; }
    }
}
