/*
 * One employee's line on a payroll, linked through PayrollId and EmployeeId. It holds earnings
 * such as salary, commission, bonus, overtime and allowances, and deductions such as social
 * security, withholding tax and provident fund. It also holds the resulting Value and bank payment
 * data: the masked account, transaction id, fee and pay status.
 */
namespace Dallanix.Data
{
    public interface IPayrollDetail
    {

        long PayrollId { get; set; }
        long EmployeeId { get; set; }
        decimal Salary { get; set; }
        decimal SocialSecurityValue { get; set; }
        decimal Commission { get; set; }
        decimal Bonus { get; set; }
        decimal Deduction { get; set; }
        decimal WithholdingTax { get; set; }
        decimal Withheld { get; set; }
        /// <summary>
        /// Fee, Amount and PayStatus are nullable, so an unset value reads as null rather than
        /// zero; MethodPayment and BankAccountId are nullable in the same way.
        /// </summary>
        decimal? Fee { get; set; }
        string Ref { get; set; }
        string AccountNumberMasking { get; set; }
        string TransactionId { get; set; }
        decimal? Amount { get; set; }
        int? PayStatus { get; set; }

        decimal Overtime { get; set; }
        decimal Advance { get; set; }
        decimal OtherAddition { get; set; }
        decimal OtherDeduction { get; set; }
        decimal ProvidentFund { get; set; }
        decimal SecurityMoney { get; set; }
        decimal Value { get; set; }
        string Note { get; set; }
        long LastModifiedBy { get; set; }
        int? MethodPayment { get; set; }
        /// <summary>
        /// Kept apart from SocialSecurityValue, so the employer's share and the other social
        /// security amount are stored side by side.
        /// </summary>
        decimal EmployerSocialSecurity { get; set; }
        decimal Allowance { get; set; }
        decimal Cola { get; set; }
        decimal MedicalExpense { get; set; }
        decimal Accommodation { get; set; }
        decimal DirectorRemuneration { get; set; }
        decimal StudentLoan { get; set; }
        string EmployerAccountBranch { get; set; }
        string EmployerAccountNumber { get; set; }
        long? BankAccountId { get; set; }

        string PaymentRemarks { get; set; }
    }
}
