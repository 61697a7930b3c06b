/*
 * Payroll view models. PayrollGrid holds a payroll run's fields beside one employee's fields, plus
 * a list of PayrollDetailGrid employee lines, payments, a PayrollTotalSummary that can hold a
 * YearToDateAccumulated, and a PayrollEmailTotalModel. Constructors only seed defaults and no code
 * here computes any figure, so each value is whatever the caller assigns. Lists and summaries
 * start null unless a constructor sets them.
 */
namespace Dallanix.Data.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Run-level fields such as period, status, totals and payments sit in one flat type beside
    /// employee fields such as name, code, bank account and deductions.
    /// </summary>
    public class PayrollGrid : IPayroll
    {
        /// <summary>
        /// Assigning false repeats the bool default, so PushedRecord starts false either way.
        /// </summary>
        public PayrollGrid()
        {
            this.PushedRecord = false;
        }
        public long Id { get; set; }

        public long EmployeeId { get; set; }

        public long PayrollId { get; set; }

        public long CompanyId { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public int PaymentCycle { get; set; }
        public PaymentMethod MethodPayment { get; set; }
        public PayrollStatus Status { get; set; }
        /// <summary>
        /// StatusName is separate text; no code here derives it from Status, so setting one leaves
        /// the other unchanged.
        /// </summary>
        public string StatusName { get; set; }
        public bool IsDelete { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }
        public long CreatedBy { get; set; }
        public long ModifiedBy { get; set; }
        public long ExpenseId { get; set; }

        /// <summary>
        /// Month and Year are strings, so comparing or ordering them is textual: "10" sorts before
        /// "9".
        /// </summary>
        public string Month { get; set; }

        public string Year { get; set; }

        public int Page { get; set; }

        public decimal Salary { get; set; }

        /// <summary>
        /// The = 0 initialisers here and on the other money fields equal the decimal default, so
        /// fields without one, such as SecurityMoney, also start at 0.
        /// </summary>
        public decimal Overtime { get; set; } = 0;

        public decimal Advance { get; set; } = 0;

        public decimal Commission { get; set; } = 0;

        public decimal OtherAddition { get; set; } = 0;

        public decimal Bonus { get; set; } = 0;

        public decimal Deduction { get; set; } = 0;

        public decimal SecurityMoney { get; set; }

        public decimal OtherDeduction { get; set; } = 0;

        public decimal SocialSecurityValue { get; set; } = 0;

        public decimal EmployerSocialSecurity { get; set; }
        public decimal WithholdingTax { get; set; }
        public decimal Withheld { get; set; }
        /// <summary>
        /// BankId is nullable here but a plain int on PayrollDetailGrid, so copying a null value
        /// into a detail row needs an explicit fallback.
        /// </summary>
        public int? BankId { get; set; }
        public string BankCode { get; set; }
        public string AccountNumber { get; set; }
        public DateTime? DatePayment { get; set; }
        public decimal Fee { get; set; }
        public string Ref { get; set; }
        public string AccountNumberMasking { get; set; }
        public string TransactionId { get; set; }
        public decimal Amount { get; set; }
        public int PayStatus { get; set; }

        public string Remarks { get; set; }

        public string Note { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string ProfileImage { get; set; }

        public string Code { get; set; }
        /// <summary>
        /// Null until assigned; reading TotalSummary.TotalSum without a check throws
        /// NullReferenceException.
        /// </summary>
        public PayrollTotalSummary TotalSummary { get; set; }
        public bool PushedRecord { get; set; }
        public string IdentitficationNumber { get; set; }
        public bool IsActive { get; set; }
        public string Email { get; set; }
        public List<KeyValuePair<string, int>> Actions { get; set; }
        /// <summary>
        /// Employee lines of the run; the property has the same name as its element type.
        /// </summary>
        public List<PayrollDetailGrid> PayrollDetailGrid { get; set; }
        public decimal AddAmount { get; set; }
        public decimal DeAmount { get; set; }
        public List<Media> Media { get; set; }
        public long? GalleryId { get; set; }
        public DateTime PublishedOn { get; set; }
        public DateTime DocumentDate { get; set; }
        /// <summary>
        /// Cash total, transfer total and NetTotal are stored independently, so 100 cash plus 400
        /// transfer is never checked against NetTotal.
        /// </summary>
        public decimal TotalPayrollCash { get; set; }
        public decimal TotalPayrollTransfer { get; set; }
        public decimal NetTotal { get; set; }
        public string PaymentRemarks { get; set; }
        public long EmployeesCount { get; set; }
        public string EmployerAccountNumber { get; set; }
        public string EmployerAccountBranch { get; set; }
        public long? BankAccountId { get; set; }

        public decimal Allowance { get; set; }
        public decimal Cola { get; set; }
        public decimal MedicalExpense { get; set; }
        public decimal Accommodation { get; set; }
        public decimal DirectorRemuneration { get; set; }

        public List<PayrollPaymentViewModel> Payments { get; set; }

        public decimal OutstandingPayment { get; set; }
        public int PayrollVersion { get; set; }
        public bool IsMigrate { get; set; }
        public PaidPeriod PaidPeriod { get; set; }
        public decimal SocialSecurityPercent { get; set; }
        public PayrollEmailTotalModel PayrollEmailTotal { get; set; }
        public decimal StudentLoan { get; set; }
        /// <summary>
        /// Nullable enum whose display text lives in the next property; it is null when never
        /// assigned.
        /// </summary>
        public ConditionsOfWithholdingTax? ConditionsWithholdingTax { get; set; }
        public string ConditionsWithholdingTaxName { get; set; }
        public decimal WithholdingTax401 { get; set; }
        public decimal WithholdingTax402 { get; set; }

    }

    /// <summary>
    /// Email counts for a payroll, with EmailString as free text; each count is its own field and
    /// none is computed from the others.
    /// </summary>
    public class PayrollEmailTotalModel
    {
        /// <summary>
        /// Empty constructor: the counts start at 0 and EmailString starts at null.
        /// </summary>
        public PayrollEmailTotalModel()
        {
           
        }

        public string EmailString { get; set; }
        public int HasEmailCnt { get; set; }
        public int NoEmailCnt { get; set; }
        public int EmployeesCnt { get; set; }
        public int SentCnt { get; set; }
    }

    /// <summary>
    /// Totals shared by PayrollGrid and PayrollDetailGrid; the constructor sets every field to zero
    /// or null.
    /// </summary>
    public class PayrollTotalSummary
    {
        public PayrollTotalSummary()
        {
            this.PayrollDetailId = 0;
            this.TotalSalary = 0.0M;
            this.TotalAdd = 0.0M;
            this.TotalDe = 0.0M;
            this.TotalSum = 0.0M;
            // YTDSummary starts null, so a YearToDateAccumulated must be attached before
            // TotalSummary.YTDSummary.Earning can be read without a NullReferenceException.
            this.YTDSummary = null;
        }

        public long PayrollDetailId { get; set; }
        public decimal TotalSalary { get; set; }
        public decimal TotalAdd { get; set; }
        public decimal TotalDe { get; set; }
        /// <summary>
        /// TotalSum is stored, not derived: with TotalSalary 1000, TotalAdd 200 and TotalDe 50 it
        /// keeps whatever value was assigned rather than becoming 1150.
        /// </summary>
        public decimal TotalSum { get; set; }
        public YearToDateAccumulated YTDSummary { get; set; }
    }

    /// <summary>
    /// Running year-to-date earnings, withholding tax and social security; all three start at
    /// decimal.Zero.
    /// </summary>
    public class YearToDateAccumulated
    {
        public YearToDateAccumulated()
        {
            this.Earning = decimal.Zero;
            this.WithholdingTax = decimal.Zero;
            this.SocialSecurity = decimal.Zero;
        }
        public decimal Earning { get; set; }
        public decimal WithholdingTax { get; set; }
        public decimal SocialSecurity { get; set; }
    }

    /// <summary>
    /// One employee's line in a payroll, with pay components, tax, payment details, bank account,
    /// department and display fields; PayrollStatus holds the parent run's status.
    /// </summary>
    public class PayrollDetailGrid : IPayrollDetail
    {
        public PayrollDetailGrid()
        {
            // Amount is nullable, so this makes a new row start at 0 instead of null; the other
            // six assignments repeat the decimal default.
            this.Amount = 0M;
            this.Overtime = 0M;
            this.Bonus = 0M;
            this.Commission = 0M;
            this.OtherAddition = 0M;
            this.OtherDeduction = 0M;
            this.SocialSecurityValue = 0M;
        }
        public long Id { get; set; }
        public long EmployeeId { get; set; }
        public long PayrollId { get; set; }
        public decimal Salary { get; set; }
        public decimal SocialSecurityValue { get; set; }
        public decimal Commission { get; set; }
        public decimal Bonus { get; set; }
        public decimal Deduction { get; set; }
        public decimal WithholdingTax { get; set; }
        public decimal Withheld { get; set; }
        public int BankId { get; set; }
        public string AccountNumber { get; set; }
        public DateTime? DatePayment { get; set; }
        /// <summary>
        /// Fee and PayStatus are nullable here; so is Amount, though the constructor sets it to 0.
        /// </summary>
        public decimal? Fee { get; set; }
        public string Ref { get; set; }
        public string AccountNumberMasking { get; set; }
        public string TransactionId { get; set; }
        public decimal? Amount { get; set; }
        public int? PayStatus { get; set; }
        public string Remarks { get; set; }
        public decimal Overtime { get; set; }
        public decimal OtherAddition { get; set; }
        public decimal OtherDeduction { get; set; }
        /// <summary>
        /// The payment method appears both as a raw int and as the enum in the next property, and
        /// nothing here keeps the two consistent.
        /// </summary>
        public int? MethodPayment { get; set; }
        public PaymentMethod? MethodPaymentEnum { get; set; }
        public decimal Advance { get; set; }
        public decimal SecurityMoney { get; set; }
        public decimal EmployerSocialSecurity { get; set; }
        public bool IsDelete { get; set; }
        /// <summary>
        /// Status and PayrollDetailStatus share the PayrollDetailStatus type but are separate
        /// fields, each with its own name string.
        /// </summary>
        public PayrollDetailStatus Status { get; set; }
        public string StatusName { get; set; }
        public PayrollStatus PayrollStatus { get; set; }
        public PayrollDetailStatus PayrollDetailStatus { get; set; }
        public string PayrollDetailStatusName { get; set; }
        public decimal Allowance { get; set; }
        public decimal Cola { get; set; }
        public decimal MedicalExpense { get; set; }
        public decimal Accommodation { get; set; }
        public decimal DirectorRemuneration { get; set; }
        public decimal StudentLoan { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string FirstNameForeign { get; set; }
        public string LastNameForeign { get; set; }
        public string IdentitficationNumber { get; set; }
        public string ProfileImage { get; set; }
        public string Title { get; set; }
        public string Code { get; set; }
        public GenderPrefix Prefix { get; set; }
        public string Email { get; set; }
        public string EmployerAccountNumber { get; set; }
        public string EmployerAccountBranch { get; set; }
        public long? BankAccountId { get; set; }
        public decimal ProvidentFund { get; set; }
        public decimal Value { get; set; }
        public string Note { get; set; }
        public long LastModifiedBy { get; set; }
        /// <summary>
        /// StartDate is nullable but EndDate is not, so an unset EndDate reads as
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public bool IsSocialSecurityRegistered { get; set; }
        public string BankBranchCode { get; set; }
        public BankAccountType AccountType { get; set; }
        public PayrollTotalSummary TotalSummary { get; set; }
        public List<KeyValuePair<string, int>> Actions { get; set; }
        public string PaymentRemarks { get; set; }
        public int? KcProcessingStatus { get; set; } = default(int?);
        public bool IsMigrate { get; set; }
        public long? DepartmentId { get; set; }
        public string DepartmentName { get; set; }
        public string DepartmentCode { get; set; }
        public decimal? WorkDays { get;  set; }
        public decimal? Wage { get;  set; }
        public bool IsSocialSecurityAutoCal { get;  set; }
        public decimal SocialSecurityPercent { get; set; }
        public SendEmailStatus? SendEmailStatus { get; set; } = default(SendEmailStatus?);
        public ConditionsOfWithholdingTax? ConditionsWithholdingTax { get; set; }
        public string ConditionsWithholdingTaxName { get; set; }
        /// <summary>
        /// A nullable int code for each income item, named after the amount field it sits beside;
        /// each is null when unset.
        /// </summary>
        public int? OvertimePND { get; set; }
        public int? CommissionPND { get; set; }
        public int? BonusPND { get; set; }
        public int? AllowancePND { get; set; }
        public int? ColaPND { get; set; }
        public int? MedicalExpensePND { get; set; }
        public int? AccommodationPND { get; set; }
        public int? DirectorRemunerationPND { get; set; }
        public int? OtherAdditionPND { get; set; }
        /// <summary>
        /// Separate withholding tax figures stored beside WithholdingTax, with no calculation
        /// relating them in this class.
        /// </summary>
        public decimal WithholdingTax401 { get; set; }
        public decimal WithholdingTax402 { get; set; }
    }
}
