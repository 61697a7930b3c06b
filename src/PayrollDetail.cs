/*
 * Entity for one employee's line in a payroll run. It holds pay components, deductions, tax and
 * social security amounts, payment and bank data, copies of employee and department details, and a
 * set of nullable int fields. It links to its Payroll through PayrollId and reaches Employee,
 * Bank, ExpenseList and a user through virtual navigations. Value and the other amounts are stored
 * as given; none is computed from the others here.
 */
using System;
using System.ComponentModel;
using Dallanix.Data;
using PagedList;

using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace Dallanix.Data
{
    public  class PayrollDetail: IPayroll , IPayrollDetail
    {
        public long Id { get; set; }

        public long PayrollId { get; set; }

        public long EmployeeId { get; set; }

        public decimal Salary { get; set; }

        public decimal SocialSecurityValue { get; set; }

        public decimal Commission { get; set; }

        public decimal Bonus { get; set; }

        public decimal Deduction { get; set; }

        public decimal WithholdingTax { get; set; }

        public PayrollDetailStatus Status { get; set; }

        public bool IsDelete { get; set; }

        public decimal Withheld { get; set; }

        public DateTime? DatePayment { get; set; }

        /// <summary>
        /// Fee and Amount are nullable while most amounts are not, so null here means unset, which
        /// is distinct from 0.
        /// </summary>
        public decimal? Fee { get; set; }

        public string Ref { get; set; }

        public string TransactionId { get; set; }

        public decimal? Amount { get; set; }

        public int? PayStatus { get; set; }

        public string Remarks { get; set; }

        public long? ExpenseId { get; set; }

        public decimal Overtime { get; set; }

        public decimal Advance { get; set; }

        public decimal OtherAddition { get; set; }

        public decimal OtherDeduction { get; set; }

        public decimal ProvidentFund { get; set; }

        public decimal SecurityMoney { get; set; }

        /// <summary>
        /// Value is a plain stored amount. Salary, Commission, Bonus and the other components are
        /// not summed into it here, so it can differ from them if they are not set together.
        /// </summary>
        public decimal Value { get; set; }

        public string Note { get; set; }

        public DateTime CreatedOn { get; set; }

        public long CreatedBy { get; set; }

        public DateTime ModifiedOn { get; set; }

        public long LastModifiedBy { get; set; }

        public decimal EmployerSocialSecurity { get; set; }

        public decimal Allowance { get; set; }

        public decimal Cola { get; set; }

        public decimal MedicalExpense { get; set; }

        public decimal Accommodation { get; set; }

        public decimal DirectorRemuneration { get; set; }

       
        public int? MethodPayment { get; set; }

        public int? BankId { get; set; }

        public string AccountNumber { get; set; }
        /// <summary>
        /// AccountNumberMasking is a separate string from AccountNumber; nothing here derives one
        /// from the other.
        /// </summary>
        public string AccountNumberMasking { get; set; }
        #region Persist
        /// <summary>
        /// The Persist fields are columns of this row, separate from the Employee navigation. They
        /// can be read without loading Employee and keep their stored values if the employee record
        /// later changes.
        /// </summary>
        public string EmployeeTitle { get; set; }
        public string EmployeeCode { get; set; }
        public string EmployeeFirstName { get; set; }
        public string EmployeeLastName { get; set; }
        public string EmployeeFirstNameForeign { get; set; }
        public string EmployeeLastNameForeign { get; set; }
        public DateTime? EmployeeStartDate { get; set; }
        public bool IsSocialSecurityRegistered { get; set; }
        public string BankBranchCode { get; set; }
        public BankAccountType? AccountType { get; set; }
        public string ReferenceId { get; set; }
        #endregion

        /// <summary>
        /// สถานะ Migrate
        /// </summary>
        public bool IsMigrate { get; set; }
        #region Virtual Entity
        public virtual Employee Employee { get; set; }
        public virtual ExpenseList ExpenseList { get; set; }
        public virtual Payroll Payroll { get; set; }

        public virtual Bank Bank { get; set; }

        public virtual User LastModifiedByUser { get; set; }
        #endregion
        public RuleCompileStatus RuleCompileStatus { get; set; }

        /// <summary>
        /// These virtual scalar properties can be overridden but hold ordinary stored values;
        /// marking a scalar virtual does not make Entity Framework lazy-load it.
        /// </summary>
        public virtual string EmployerAccountBranch { get; set; }
        public virtual string EmployerAccountNumber { get; set; }
        public virtual long? BankAccountId { get; set; }
        public virtual string PaymentRemarks { get; set; }

        public virtual long? PayrollPaymentId { get; set; }

        #region Partial Payment
        /// <summary>
        /// KcProcessingStatus is a nullable int, so null means no status has been set.
        /// </summary>
        public int? KcProcessingStatus { get; set; }
        #endregion
        public long? DepartmentId { get; set; }
        public string DepartmentName { get; set; }
        public string DepartmentCode { get; set; }

        #region kpis
        /// <summary>
        /// WorkDays and Wage are nullable, so null stays distinct from zero days or a zero wage,
        /// and nothing here multiplies them into Salary.
        /// </summary>
        public decimal? WorkDays { get; set; }
        public decimal? Wage { get; set; }
        public bool IsSocialSecurityAutoCal { get; set; }
        /// <summary>
        /// หมายถึงเงินเดือนต่อวัน/ต่อเดือน/ต่อครั้ง ตาม PayrollDetail
        /// </summary>        
        #endregion

        [DefaultValue(5)]
        [Column("SocialSecurityPercentage")]
        public decimal SocialSecurityPercent { get; set; }
        public SendEmailStatus? SendEmailStatus { get; set; }
        public decimal StudentLoan { get; set; }
        /// <summary>
        /// // เงื่อนไขการหัก
        /// </summary>
        public ConditionsOfWithholdingTax? ConditionsWithholdingTax { get; set; }

        /// <summary>
        /// PND 1
        /// </summary>
        public int? OvertimePND { get; set; }
        /// <summary>
        /// Like OvertimePND above them, these nullable ints are null when not set, and they are
        /// stored apart from the amounts they sit next to.
        /// </summary>
        public int? CommissionPND { get; set; }
        public int? BonusPND { get; set; }
        public int? AllowancePND { get; set; }
        public int? ColaPND { get; set; }
        public int? MedicalExpensePND { get; set; }
        public int? AccommodationPND { get; set; }
        public int? DirectorRemunerationPND { get; set; }
        public int? OtherAdditionPND  { get; set; }
        /// <summary>
        /// WithholdingTax401 and WithholdingTax402 are separate from WithholdingTax, and nothing
        /// here sums them into it.
        /// </summary>
        public decimal WithholdingTax401 { get; set; }
        public decimal WithholdingTax402 { get; set; }
        /// <summary>
        /// Read-only cast of Status to int, recomputed on each read.
        /// </summary>
        public int StatusInt
        {
            get
            {
                return (int)this.Status;
            }
        }
    }
}
