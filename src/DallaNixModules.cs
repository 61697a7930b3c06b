namespace Dallanix.Data
{
    /// <summary>
    /// ห้ามใช้เลขคู่ โมดูลนี้จะใช้สำหรับการตรวจสอบว่า บริษัทเปิดการใช้งานโมดูลนั้นอยู่หรือไม่
    /// </summary>
    public enum DallaNixModules
    {
        /// <summary>
        /// ใบวางบิล (เอาไว้ทดสอบ)
        /// </summary>
        Invoicing = 1,

        /// <summary>
        /// รายรับ รายจ่าย
        /// </summary>
        Expense = 3,
        /// <summary>
        /// ระบบสิทธิ์พนักงาน
        /// </summary>
        UserPermissions = 5,
        /// <summary>
        /// สินค้าคงคลัง
        /// </summary>
        Inventory = 7,
        /// <summary>
        /// ลดหนี้ เพิ่มหนี้
        /// </summary>
        CreditNoteAndDebitNote = 9,
        /// <summary>
        /// เหรียญต่างประเทศ
        /// </summary>
        MultiCurrency = 11,
        /// <summary>
        /// หลายเอกสาร
        /// </summary>
        MultiDocuments = 13,
        /// <summary>
        /// KPlus SME
        /// </summary>
        KPlusSME = 15,
        /// <summary>
        /// จ่ายเงินเดือน
        /// </summary>
        Payroll = 17,
        /// <summary>
        /// ETax
        /// </summary>
        ETax = 19,
        /// <summary>
        /// ใบสั่งซื้อ
        /// </summary>
        PurchaseOrder = 21,
        /// <summary>
        /// การกระทบยอดบัญชี
        /// </summary>
        Reconcile = 23,
        /// <summary>
        /// การทำบัญชี
        /// </summary>
        GeneralLedger = 25,

        /// <summary>
        /// K-Connect
        /// </summary>
        KConnect = 27,

        /// <summary>
        /// ใบกำกับภาษีอย่างย่อ
        /// </summary>
        AbbreviatedTaxInvoice = 29,

        /// <summary>
        /// ระบบการตรวจจับยอดเงินฝาก ด้วย AS+
        /// </summary>
        AutoKey = 31,
        /// <summary>
        /// ทรัพย์สิน แสดงในผังบัญชี
        /// </summary>
        FixedAsset = 33,
        /// <summary>
        /// เงินมัดจำ เงินประกัน โชว์ในงบดุล
        /// </summary> 
        Deposit = 35,
        /// <summary>
        /// Connect Open API
        /// </summary>
        ConnectOpenAPI = 37,
        /// <summary>
        /// Connect Lazada
        /// </summary>
        ConnectLazada = 39,
        /// <summary>
        /// ระบบจ่ายเงินเดือนแบบ Batch Document
        /// </summary>
        PayrollBatchDocument = 41,
        /// <summary>
        ///  ระบบจ่ายเงินเดือนแบบ PayrollOnlineDocument ออกแบบใหม่ทั้งหมด
        /// </summary>
        PayrollOnlineDocument = 43,
        /// <summary>
        /// ระบบกำไรขาดทุน แบบ โครงการ
        /// </summary>
        ProfitAndLossByProject = 45,
        /// <summary>
        /// POS (ให้ cashier ตรง standalone ไม่ต้องผูกกับ Project)
        /// </summary>
        MobilePOS = 47,
        /// <summary>
        /// สามารถเรียน Batch import ได้ (เอาไว้ basic import)
        /// </summary>
        BatchImport = 49,
        /// <summary>
        /// ระบบปิดงวดบัญชี
        /// </summary>
        ClosingPeriod = 51,

        /// <summary>
        /// Modules use odd numbers only. A new member takes the next odd value after the last one,
        /// and existing values are never renumbered.
        /// </summary>
        WarehouseSetting = 53,

        /// <summary>
        /// ระบบโอนถ่ายเอกสารภายในบริษัท
        /// </summary>
        DocumentTransfer = 55
    }
}
