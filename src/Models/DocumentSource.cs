using Dallanix.Data;
using Dallanix.Data.Models.Mongo;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data.Models
{
    /// <summary>
    /// ComplexType lets Entity Framework embed this in an owning entity instead of giving it its
    /// own table.
    /// </summary>
    [Serializable, ComplexType]
    public class DocumentSource : BaseDocumentSource
    {
        //เลขที่ใบอ้างอิง
        public string Reference { get; set; }
        //จำนวนวันเครดิต
        public int CreditDays { get; set; }
        //ระยะเวลาครบกำหนด
        [DataType(DataType.Date)]
        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}", ApplyFormatInEditMode = true)]
        public DateTime DueDate { get; set; }
        //ประเภทเครดิต
        public CreditTypes CreditType { get; set; } = CreditTypes.Credit;
        //รายการสินค้า หรือ บริการ
        public List<ProductItem> ProductItems { get; set; }
        //ราคานี้รวม vat หรือ ไม่ 
        public ProductDiscountTypes DocumentDiscountTypes { get; set; }
        //ผู้ขาย
        public long? SalesId { get; set; }
        /// <summary>
        /// Stored next to SalesId so the name can be shown without a lookup.
        /// </summary>
        public string SalesName { get; set; }
        //การหัก ณ ที่จ่าย
        public bool IsWithholding { get; set; }
        //มูลค่าที่น้ถูกหัก ณ ที่จ่าย
        public decimal WithHeld { get; set; }
        #region Invoice (Reference)
        //มูลค่าใบอ้างอิง
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public decimal? ReferenceDocumentTotal { get; set; }
        //Id ใบอ้างอิง
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public long? ReferenceId { get; set; }
        //MongoId ใบอ้างอิง
        [JsonIgnore]
        public string ReferenceMongoId { get; set; }
        #endregion
        //ใช้ส่วนลดนี้ด้วย
        public bool UseInlineDiscount { get; set; }
        //ใช้ vat นี้ด้วย
        public bool UseInlineVat { get; set; }
        //ใช้ ภาษีหัก ณ ที่จ่าย
        public bool UseReceiptDeduction { get; set; }
        /// <summary>
        /// JsonIgnore keeps this out of the stored JSON, so it is lost after a reload unless it is
        /// set again elsewhere.
        /// </summary>
        [JsonIgnore]
        public string Description { get; set; }
        /// <summary>
        /// Excluded from the stored JSON, the same as Description.
        /// </summary>
        [JsonIgnore]
        public string CategoryName { get; set; }
        /// <summary>
        /// Excluded from the stored JSON, so only in-memory code sees the category id.
        /// </summary>
        [JsonIgnore]
        public long? CategoryId { get; set; }
        // เป็น ต่างประเทศ ใหม
        public bool IsForeignCurrency { get; set; }
        // สกุลเงิน
        public Currency ForeignCurrency { get; set; }
        // อัตราแลกเปลี่ยน
        public decimal ExchangeRate { get; set; }
        // ยอดรวมในประเทศ
        public decimal ForeignTotal { get; set; }
        public string IssueReasonCode { get; set; }
        public string IssueReasonText { get; set; }
        public string IssueReasonTextForeign { get; set; }

        public ExpenseCategoryViewTypes? ExpenseCategoryViewType { get; set; }

        /// <summary>
        /// Null means no partial payment is set; the nullable fields below stay null until a method
        /// is chosen.
        /// </summary>
        public PartialPaymentMethod? PartialPaymentMethod { get; set; }
        public decimal? PartialPercent { get; set; }
        public decimal? PartialAmount { get; set; }

        /// <summary>
        /// Manually entered partial values kept apart from the percent and amount values above.
        /// </summary>
        public DateTime? PartialManualDate { get; set; }
        public decimal? PartialManualPercent { get; set; }
        public decimal? PartialManualAmount { get; set; }
        public decimal? PartialManualVatValue { get; set; }
        public decimal? PartialManualGrandTotal { get; set; }

        // จำนวนบิล ( สำหรับ ใบวางบิล )
        public decimal? DeductionAmount { get; set; }

        // ประเภท ใบวางบิล
        public DeductionType? DocumentDeductionType { get; set; }

        // ประเภทเอกสารมัดจำ
        public DepositDocumentType? DepositDocumentType { get; set; }
        /// <summary>
        /// Nullable so that documents without a deposit leave these keys as null in the JSON.
        /// </summary>
        public decimal? DepositAmount { get; set; }
        // ยอดรวมหลังหักเงินมัดจำ
        public decimal? TotalAfterDeposit { get; set; }
        public decimal? RemainingPaymentAmount { get; set; }

        // เลขที่เอกสารของมัดจำที่ถูกหัก
        public string DepositDocumentSerial { get; set; }

        // กรณี < 1000 จะหักภาษี
        public bool DepositFirstIsVat { get; set; }
        // VAT
        public decimal? DepositFirstVatValue { get; set; }

        /// <summary>
        /// Maps to the "Source" column; the whole record is stored there as JSON text, so any
        /// property without JsonIgnore becomes part of the stored column. JsonIgnore keeps this
        /// property itself out of that JSON.
        /// </summary>
        [Column("Source")]
        [JsonIgnore]
        public string Serialized
        {
            // Each read serializes the current state again, so the column always matches the
            // properties at save time; a load fills the properties from the stored JSON.
            get
            {
                return JsonConvert.SerializeObject(this);
            }
            private set
            {
                JsonConvert.PopulateObject(value, this);
            }
        }
    }
}
