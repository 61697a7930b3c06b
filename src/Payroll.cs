/*
 * Entity for one payroll run of a company over a date range. It owns a collection of PayrollDetail
 * rows and holds totals, payment data and bank account details for the run. Total, AddAmount,
 * DeductAmount and NetTotal are stored values that are not computed here from the details.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Dallanix.Data;
using PagedList;

using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace Dallanix.Data
{
    public  class Payroll : IPayroll
    {

        /// <summary>
        /// Creating the HashSet up front lets details be added to a new run without a null check,
        /// before Entity Framework loads or saves the collection.
        /// </summary>
        public Payroll()
        {
            this.PayrollDetail = new HashSet<PayrollDetail>();
        }

        public long Id { get; set; }

        public long CompanyId { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public int PaymentCycle { get; set; }

        public PayrollStatus Status { get; set; }

        public bool IsDelete { get; set; }

        public DateTime CreatedOn { get; set; }

        public DateTime ModifiedOn { get; set; }

        public long CreatedBy { get; set; }

        public long ModifiedBy { get; set; }

        public long? ExpenseId { get; set; }

        public long? GalleryId { get; set; }

        public string Remarks { get; set; }

        public decimal Total { get; set; }

        public int? BankId { get; set; }

        public string AccountNumber { get; set; }

        public decimal AddAmount { get; set; }

        public decimal DeductAmount { get; set; }

        public decimal NetTotal { get; set; }

        public int RunningNumberType { get; set; }

        public DateTime? DatePayment { get; set; }

        public DateTime DocumentDate { get; set; }

        public decimal TotalPayrollCash { get; set; }

        public decimal TotalPayrollTransfer { get; set; }

        public decimal Fee { get; set; }

        public string PaymentRemarks { get; set; }

        public string EmployerAccountNumber { get; set; }

        public string EmployerAccountBranch { get; set; }

        public long? BankAccountId { get; set; }
        public BankAccountType? AccountType { get; set; }

        public string ReferenceId { get; set; }

        /// <summary>
        /// เวอร์ชั่น ของ payroll เพื่อรองรับของเดิม ของใหม่
        /// </summary>
        public int PayrollVersion { get; set; }

        #region Virtual
        public virtual Company Company { get; set; }
        public virtual User CreatedByUser { get; set; }
        public virtual User ModifiedByUser { get; set; }
        public virtual ICollection<PayrollDetail> PayrollDetail { get; set; }
        public virtual Gallery Gallery { get; set; }

        #endregion

        /// <summary>
        /// สถานะ Migrate
        /// </summary>
        public bool IsMigrate { get; set; }

        public RuleCompileStatus RuleCompileStatus { get; set; }

        public bool IsPartialPayments { get; set; }
        /// <summary>
        /// DefaultValue is metadata only: a new instance starts at PaidPeriod's zero value, which
        /// is Daily only if Daily is that zero member.
        /// </summary>
        [DefaultValue(PaidPeriod.Daily)]
        public PaidPeriod PaidPeriod { get; set; }

        /// <summary>
        /// The Column attribute maps SocialSecurityPercent to the SocialSecurityPercentage column.
        /// The 5 is metadata only, so an instance that is never assigned holds 0.
        /// </summary>
        [DefaultValue(5)]
        [Column("SocialSecurityPercentage")]
        public decimal SocialSecurityPercent { get; set; }
        /// <summary>
        /// StatusInt is read-only and casts Status on each read, so it always matches Status.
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
