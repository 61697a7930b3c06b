/*
 * Employee record holding identity, contact, pay, bank, social security and tax settings for one
 * company, plus links to a bank, a company, a department, three gallery entries and payroll detail
 * rows. The constructor fills PayrollDetail with an empty HashSet, so code can add detail rows to
 * a new employee before anything is loaded. The other navigation properties are virtual and stay
 * null until they are set or loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data
{
    using System.ComponentModel;
    public class Employee : IPayroll, IEmployee
    {
        public Employee()
        {
            this.PayrollDetail = new HashSet<PayrollDetail>();
        }
        public long Id { get; set; }
        public long CompanyId { get; set; }
        public GenderPrefix Prefix { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public decimal Salary { get; set; }
        public string IdentitficationNumber { get; set; }
        public string PassportNumber { get; set; }
        public string ProfileImage { get; set; }
        public string Mobile { get; set; }
        public Nullable<decimal> Commission { get; set; }
        public string Remarks { get; set; }
        public string Title { get; set; }
        public Nullable<long> GalleryId { get; set; }
        public Nullable<int> BankId { get; set; }
        public string Branch { get; set; }
        public string AccountNumber { get; set; }
        public int? AccountType { get; set; }
        public Nullable<System.DateTime> StartDate { get; set; }
        public Nullable<System.DateTime> EndDate { get; set; }
        public string InternalNote { get; set; }
        public bool IsActive { get; set; }
        public System.DateTime CreatedOn { get; set; }
        public System.DateTime ModifiedOn { get; set; }
        public long CreatedBy { get; set; }
        public long ModifiedBy { get; set; }
        public EmployeeTypes Type { get; set; }
        public string Code { get; set; }
        public int SalaryType { get; set; }
        public string SocialSecurityNumber { get; set; }
        /// <summary>
        /// Both rates are int, so a fractional rate such as 2.5 cannot be held here, while
        /// SocialSecurityValue below is decimal.
        /// </summary>
        public int EmployerSocialSecurityRate { get; set; }
        public int EmployeeSocialSecurityRate { get; set; }
        public string Email { get; set; }
        public Nullable<System.DateTime> Dob { get; set; }
        public string Address { get; set; }
        public string ContactName { get; set; }
        public string ContactNumber { get; set; }
        public string ContactRelationship { get; set; }
        public string Office { get; set; }
        public Nullable<int> SocialSecurityStatus { get; set; }
        public Nullable<int> MethodPayment { get; set; }
        public string SecondaryEmail { get; set; }
        public bool IsDelete { get; set; }
        public decimal SocialSecurityValue { get; set; }
        public decimal WithholdingTax { get; set; }
        public bool IsHeadOffice { get; set; }
        public string CompanyBranch { get; set; }
        public int MaritalStatus { get; set; }
        public string CurrentAddress { get; set; }
        public long? DepartmentId { get; set; }
        public string FirstNameForeign { get; set; }
        public string LastNameForeign { get; set; }
        public bool IsSocialSecurityRegistered { get; set; }
        public string BankBranchCode { get; set; }
        public long? IdCard { get; set; }
        public long? HouseholdRegistration { get; set; }
        public string Nickname { get; set; }
        public string NicknameForeign { get; set; }
        public string LineId { get; set; }
        /// <summary>
        /// DefaultValue is metadata only and does not initialize the property, so a new Employee
        /// starts with the enum's zero value unless a caller sets PaidPeriod.
        /// </summary>
        [DefaultValue(PaidPeriod.PeriodOne)]
        public PaidPeriod PaidPeriod { get; set; }
        public  ConditionsOfWithholdingTax? ConditionsWithholdingTax { get; set; }
        /// <summary>
        /// Entity Framework's name convention pairs Bank with BankId and Company with CompanyId, so
        /// a null BankId leaves Bank empty.
        /// </summary>
        public virtual Bank Bank { get; set; }
        public virtual Company Company { get; set; }
        /// <summary>
        /// Three navigations point at Gallery, so each names its own key column; without these
        /// attributes Entity Framework could not tell which of GalleryId, IdCard and
        /// HouseholdRegistration belongs to which.
        /// </summary>
        [ForeignKey("GalleryId")]
        public virtual Gallery Gallery { get; set; }
        [ForeignKey("IdCard")]
        public virtual Gallery GalleryIdCard { get; set; }
        [ForeignKey("HouseholdRegistration")]
        public virtual Gallery GalleryHouseholdRegistration { get; set; }
        public virtual ICollection<PayrollDetail> PayrollDetail { get; set; }
        /// <summary>
        /// Department pairs with DepartmentId by convention, and a null DepartmentId means no
        /// department.
        /// </summary>
        public virtual Department Department { get; set; }
    }
}
