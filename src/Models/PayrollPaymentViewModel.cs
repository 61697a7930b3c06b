/*
 * View models for one payroll payment. PayrollPaymentViewModel holds the period, company bank
 * account, fee, date, the net amount and its split into bank transfer, cash and a separate
 * transfer amount. It also holds PayrollPaymentEmployee lines and a list of unpaid employees.
 * Reset fields record who reset the payment, when and why.
 */
namespace Dallanix.Data.Models
{
    using System;
    using System.Collections.Generic;

    public class PayrollPaymentViewModel
    {
        public string Period { get; set; }
        public long PayrollPaymentId { get; set; }
        public long PayrollId { get; set; }
        public string CompanyBankAccount { get; set; }
        public List<PayrollPaymentEmployee> EmployeePayments { get; set; }
        public decimal BankFee { get; set; }
        public DateTime PaymentDate { get; set; }
        public string PaymentRemarks { get; set; }
        public decimal Net { get; set; }
        public decimal BankTransferAmount { get; set; }
        public decimal CashAmount { get; set; }
        /// <summary>
        /// Status is a plain flag, separate from the PayrollPaymentStatus enum and its name.
        /// </summary>
        public bool Status { get; set; }
        public decimal BankKConnectTransferAmount { get; set; }
        public PayrollDetailStatus PayrollPaymentStatus { get; set; }
        public string PayrollPaymentStatusName { get; set; }
        public string FileName { get; set; }
        public List<UnPaidEmployeeModel> UnPaidEmployees { get; set; }
        public string ReferenceId { get; set; }
        /// <summary>
        /// CreatedOn is text, not a DateTime, unlike PaymentDate.
        /// </summary>
        public string CreatedOn { get; set; }
        public string SendBy { get; set; }
        /// <summary>
        /// ResetById and ResetOn start null, and ForceResetStatus starts false.
        /// </summary>
        public long? ResetById { get; set; } = default(long?);
        public DateTime? ResetOn { get; set; } = default(DateTime?);
        public string ResetReason { get; set; }
        public bool ForceResetStatus { get; set; } = false;
    }


    /// <summary>
    /// One employee's entry in a payment; PayrollDetailId refers to that employee's payroll detail
    /// line, and Selected is a plain flag.
    /// </summary>
    public class PayrollPaymentEmployee
    {
        public long Id { get; set; }
        public bool Selected { get; set; }
        public string ProfileImage { get; set; }
        public GenderPrefix Prefix { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string NameForeign { get; set; }
        public PaymentMethod PaymentMethod { get; set; }
        public PayrollDetailStatus PaymentStatus { get; set; }
        public string PaymentChannel { get; set; }
        public decimal Amount { get; set; }
        public long PayrollDetailId { get; set; }
    }
}
