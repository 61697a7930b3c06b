/*
 * Stores one push-payment request for a company document: the target mobile number, the amount and
 * bill references, whether partial payment is allowed, and the partial payments recorded against
 * it.
 */
using System;
using System.Collections.Generic;

namespace Dallanix.Data.Models
{

    public class PushPay
    {
        public long Id { get; set; }
        public string TransactionId { get; set; }
        public string AppId { get; set; }
        public long CompanyId { get; set; }
        public long DocumentId { get; set; }
        public DocumentTypes DocumentType { get; set; }
        public string MobileNo { get; set; }//เบอร์ปลายทาง
        public string MobileRef { get; set; }//mobile ref anything
        public decimal? BillAmount { get; set; }//ยอดเงิน 
        public string BillCode { get; set; }//รหัสเรียกเก็บร่วม (Ref1) กำหนดรหัส

        public string BillRef { get; set; }
        public string BillRef2 { get; set; }
        public string BillRef3 { get; set; }
        /// <summary>
        /// Nullable, so a request may leave partial payment unspecified.
        /// </summary>
        public bool? AllowPartial { get; set; }
        public bool IsDelete { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }
        public long CreatedBy { get; set; }
        public long LastModifiedBy { get; set; }

        /// <summary>
        /// Virtual, so Entity Framework can lazy-load these when proxies are enabled.
        /// </summary>
        public virtual Company Company { get; set; }
        public virtual ICollection<PartialPayment> PartialPayment { get; set; }
    }

}
