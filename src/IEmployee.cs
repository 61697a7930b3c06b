using System;

namespace Dallanix.Data
{
    /// <summary>
    /// Employee Data Structure
    /// </summary>
    public interface IEmployee
    {
        /// <summary>
        /// Company which the employee belongs to
        /// </summary>
        long CompanyId { get; set; }

        /// <summary>
        /// Preference for gender specific title
        /// </summary>
        GenderPrefix Prefix { get; set; }

        /// <summary>
        /// First name of the employee
        /// </summary>
        string FirstName { get; set; }

        /// <summary>
        /// Last name of the employee
        /// </summary>
        string LastName { get; set; }

        /// <summary>
        /// Identitfication Number (Tax ID)
        /// </summary>
        string IdentitficationNumber { get; set; }

        /// <summary>
        /// Passport Number
        /// </summary>
        string PassportNumber { get; set; }

        /// <summary>
        /// Image reference for the employee profile.
        /// </summary>
        string ProfileImage { get; set; }

        /// <summary>
        /// Mobile number regardless amount conversion may display as scientific.
        /// </summary>
        string Mobile { get; set; }

        /// <summary>
        /// Employee title
        /// </summary>
        string Title { get; set; }

        /// <summary>
        /// Employee branch
        /// </summary>
        string Branch { get; set; }
        
        /// <summary>
        /// Nullable account type code; null means none chosen.
        /// </summary>
        int? AccountType { get; set; }

        /// <summary>
        /// Internal notes
        /// </summary>
        string InternalNote { get; set; }

        /// <summary>
        /// Inactive employees are kept rather than deleted.
        /// </summary>
        bool IsActive { get; set; }
        
        /// <summary>
        /// Employee Type
        /// </summary>
        EmployeeTypes Type { get; set; }

        /// <summary>
        /// Employee code chosen by the company.
        /// </summary>
        string Code { get; set; }

        /// <summary>
        /// Salary type code.
        /// </summary>
        int SalaryType { get; set; }

        /// <summary>
        /// Stored as text so leading zeros survive.
        /// </summary>
        string SocialSecurityNumber { get; set; }

        /// <summary>
        /// Employer and employee social security rates are held as separate whole numbers.
        /// </summary>
        int EmployerSocialSecurityRate { get; set; }

        int EmployeeSocialSecurityRate { get; set; }

        string Email { get; set; }

        /// <summary>
        /// Nullable; a birth date may be unknown.
        /// </summary>
        DateTime? Dob { get; set; }

        string Address { get; set; }

        string ContactName { get; set; }

        string ContactNumber { get; set; }

        string ContactRelationship { get; set; }

        string Office { get; set; }

        /// <summary>
        /// Null means the social security status was never set.
        /// </summary>
        int? SocialSecurityStatus { get; set; }

        string SecondaryEmail { get; set; }

        /// <summary>
        /// True means the employee is at the head office, and CompanyBranch is then not used.
        /// </summary>
        bool IsHeadOffice { get; set; }

        string CompanyBranch { get; set; }

        /// <summary>
        /// Marital status code.
        /// </summary>
        int MaritalStatus { get; set; }

        string CurrentAddress { get; set; }

        /// <summary>
        /// Names in a second script, alongside FirstName and LastName.
        /// </summary>
        string FirstNameForeign { get; set; }

        string LastNameForeign { get; set; }
        
        /// <summary>
        /// Registration flag, distinct from SocialSecurityStatus.
        /// </summary>
        bool IsSocialSecurityRegistered { get; set; }

        /// <summary>
        /// Bank branch code for salary transfer.
        /// </summary>
        string BankBranchCode { get; set; }

        /// <summary>
        /// Optional keys for stored ID card and household registration files; null means not
        /// uploaded.
        /// </summary>
        long? IdCard { get; set; }
        long? HouseholdRegistration { get; set; }

    }
}
