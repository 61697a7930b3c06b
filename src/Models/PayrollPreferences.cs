using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Dallanix.Data.Models
{
    public class PayrollPreferences
    {
        public PayrollPreferences()
        {

        }

        public long CompanyId { get; set; }
        /// <summary>
        /// The ForeignKey attribute ties this navigation to CompanyId. IgnoreDataMember keeps the
        /// Company graph out of data contract serialization. Because the navigation is virtual,
        /// Entity Framework can lazy-load it.
        /// </summary>
        [ForeignKey("CompanyId")]
        [IgnoreDataMember]
        public virtual Company Company { get; set; }

        /// <summary>
        /// สถานะ ที่ใช้ อนุมัติตัดเงินประกันสังคม
        /// </summary>
       public bool IsSocialSecurityRegistered { get; set; }

        public string EmployerAccountNumber { get; set; }
        public string EmployerAccountBranch { get; set; }

        // field ที่ใช้บ่งบอก CorporateClientId และ CorporateAccountNumber ใน KConnect
        public string KCorporateClientCode { get; set; }
        public string KCorporateAccountNumber { get; set; }

        /// <summary>
        /// แสดง default payroll bank ที่ใช้ เพื่อบอกว่า ต้องการโอนเงินผ่าน k connect 
        /// IsNull : ไม่ใช่บัญชีที่ใช้โอนผ่าน k connect จะมี attached file วิธีการโอนไปให้
        /// NotNull : บัญชีเงินเดือน
        /// </summary>
        public long? PayrollBankAccountId { get; set; }

        public KConnectProductCode KConnect_ProductCode { get; set; }

        // payroll ที่ต้องการกำหนด PND idea for old customers
        public int? OvertimePND { get; set; }
        /// <summary>
        /// Each PND setting is a nullable int, so null means no value is set for that item. Callers
        /// must handle null before using the number.
        /// </summary>
        public int? CommissionPND { get; set; }
        public int? BonusPND { get; set; }
        public int? AllowancePND { get; set; }
        public int? ColaPND { get; set; }
        public int? MedicalExpensePND { get; set; }
        public int? AccommodationPND { get; set; }
        public int? DirectorRemunerationPND { get; set; }
        public int? OtherAdditionPND { get; set; }





    }
}
