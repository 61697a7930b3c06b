/*
 * Payroll header contract with an id, a delete flag, audit times and creator, remarks, and an
 * optional bank and account number.
 */
using System;

namespace Dallanix.Data
{
    public interface IPayroll
    {
        long Id { get; set; }
        bool IsDelete { get; set; }
        DateTime CreatedOn { get; set; }
        DateTime ModifiedOn { get; set; }
        long CreatedBy { get; set; }
        string Remarks { get; set; }
        int? BankId { get; set; }
        string AccountNumber { get; set; }
    }
}
