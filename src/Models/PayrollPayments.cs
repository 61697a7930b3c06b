/*
 * Holds one payroll payment's amounts, employer account, status and reset fields, and implements
 * ICloneable. Clone builds a fresh instance by assigning properties one at a time. Every property
 * is a value type or a string, so changing a property on the copy never changes the original.
 */
using System;

namespace Dallanix.Data.Models
{
    public class PayrollPayments : ICloneable
    {
        /// <summary>
        /// Empty constructor; every property starts at its type default.
        /// </summary>
        public PayrollPayments()
        {
        }

        public long Id { get; set; }
        public DateTime PaymentDate { get; set; }
        public decimal BankFee { get; set; }
        public decimal BankTransferAmount { get; set; }
        public decimal CashAmount { get; set; }
        /// <summary>
        /// Net is stored, not computed from BankFee, BankTransferAmount and CashAmount, so callers
        /// set it themselves.
        /// </summary>
        public decimal Net { get; set; }
        public string Remarks { get; set; }
        public long? EmployerAccountId { get; set; }
        public string EmployerAccountNumber { get; set; }
        public string EmployerAccountBranch { get; set; }
        public RuleCompileStatus RuleCompileStatus { get; set; }
        public bool IsDelete { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }
        public long ModifiedBy { get; set; }
        public long PayrollId { get; set; }
        public long CompanyId { get; set; }
        public string ReferenceId { get; set; }
        /// <summary>
        /// A plain bool, separate from the PayrollPaymentStatus enum further down.
        /// </summary>
        public bool Status { get; set; }
        public decimal BankKConnectTransferAmount { get; set; }
        public PayrollDetailStatus PayrollPaymentStatus { get; set; }
        public string FileName { get; set; }
        public string UnPaidEmployees { get; set; }
        public bool IsMigrate { get; set; }
        public string Email { get; set; }
        public long? SendById { get; set; }
        public string FullName { get; set; }
        public DateTime? TransactionDate { get; set; }
        public bool Overtime { get; set; }
        public long? ResetById { get; set; }
        public DateTime? ResetOn { get; set; }
        public string ResetReason { get; set; }
        public bool ForceResetStatus { get; set; }

        /// <summary>
        /// Returns object as ICloneable requires, so callers cast the result to PayrollPayments.
        /// Only the properties named in the initializer reach the copy. IsMigrate, Email, SendById,
        /// FullName, TransactionDate, Overtime, ResetById, ResetOn, ResetReason and
        /// ForceResetStatus start at their defaults on the new instance. A new property is copied
        /// only if it is added to this initializer.
        /// </summary>
        public object Clone()
        {
            return new PayrollPayments
            {
                Id = this.Id,
                PaymentDate = this.PaymentDate,
                BankFee = this.BankFee,
                BankTransferAmount = this.BankTransferAmount,
                CashAmount = this.CashAmount,
                Net = this.Net,
                Remarks = this.Remarks,
                EmployerAccountId = this.EmployerAccountId,
                EmployerAccountNumber = this.EmployerAccountNumber,
                EmployerAccountBranch = this.EmployerAccountBranch,
                RuleCompileStatus = this.RuleCompileStatus,
                IsDelete = this.IsDelete,
                CreatedOn = this.CreatedOn,
                ModifiedOn = this.ModifiedOn,
                ModifiedBy = this.ModifiedBy,
                PayrollId = this.PayrollId,
                CompanyId = this.CompanyId,
                ReferenceId = this.ReferenceId,
                Status = this.Status,
                BankKConnectTransferAmount = this.BankKConnectTransferAmount,
                PayrollPaymentStatus = this.PayrollPaymentStatus,
                FileName = this.FileName,
                UnPaidEmployees = this.UnPaidEmployees
            };
        }


    }
}
