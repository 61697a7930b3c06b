namespace Dallanix.Data.Exceptions
{
    /// <summary>
    /// สร้าง code เอาไว้แยกว่า Exception อันไหน
    /// </summary>
    public enum BankExceptionCode
    {

        /// <summary>
        /// เลขบัญชีนี้มีอยู่แล้ว
        /// </summary>
        AccountAlreadyExists = 5001,

        /// <summary>
        /// Statment Impoert จำนวน StatmentHistory จาก Import มาผิด
        /// </summary>
        StatmenHistoryFooterCountMismatch = 5002,

        /// <summary>
        /// Statment Import จำนวน StatmentHistory ใน DB ผิด
        /// </summary>
        StatmentHistoryImportFailure = 5003,

        /// <summary>
        /// Statment Import Today Activity จำนวนอัพเดทไว้ใน Reconcile ผิด
        /// </summary>
        TodayActivityUpdateFailure = 5004,

        /// <summary>
        /// User ไม่ได้ Login
        /// </summary>
        NotLoggedIn = 5007,
        /// <summary>
        /// ให้ข้อมูล TransactionType ผิด
        /// </summary>
        WrongTransactionType = 5005,
        /// <summary>
        /// Sync กับ Mongo ผิด
        /// </summary>
        ReconciliateMongoFailure = 5006,
    }

    /// <summary>
    /// Data errors use odd codes from 2001.
    /// </summary>
    public enum DataExceptionCode
    {

        /// <summary>
        /// ข้อมูลผิดพลาดไม่สามารถแก้ไขต่อได้
        /// </summary>
        DataCorrupted = 2001,

        /// <summary>
        /// ไม่พบข้อมูลดังกล่าว
        /// </summary>
        DataNotFound = 2003,

        /// <summary>
        /// การใช้ข้อมูลผิด เช่น ใส่ค่า updateInventory เป็น positive
        /// </summary>
        MisUsageOfData = 2005,

        /// <summary>
        /// อัพเดทหรือสร้างไม่ได้
        /// </summary>
        CreateUpdateError = 2007,
    }

    /// <summary>
    /// Mobile verify errors in the 9000 range.
    /// </summary>
    public enum FlowAPIMobileVerifyError
    {
        /// <summary>
        /// เบอร์โทรที่ลงทะเบียน เปลี่ยนหรือถูกลบ กรุณาตรวจสอบเบอร์โทรศัพท์ และการเชื่อมต่ออีกครั้ง
        /// </summary>
        MobileNoHasChangedOrWasDeleted = 9001,
        /// <summary>
        /// ผู้ใช้ระบบ ไม่ active อาจโดนลบ หรือ ถอดสิทธ์การใช้ระบบ DallaNix
        /// </summary>
        UserIsNotActiveOrIsLocked = 9002,
        /// <summary>
        /// User ไม่มีสิทธิ์ในบริษัท (ต้อง verify ก่อนว่าติดตั้ง app ได้)
        /// </summary>
        UserDoesNotHavePermission = 9003,
        /// <summary>
        /// หมดเวลา ลองใหม่ในภายหลัง
        /// </summary>
        RequestWasExpired = 9004,
    }

    /// <summary>
    /// Bill push errors in the 91000 range.
    /// </summary>
    public enum FlowAPIPushBillError
    {
        /// <summary>
        /// เลขบิลไม่ถูกต้อง หรือ เลขบิลนี้ถูกลบ
        /// </summary>
        IncorrectBillNoOrBillHasBeenDeleted = 91001,
        /// <summary>
        /// บิลนี้ได้รับการชำระเงินครบถ้วนแล้ว
        /// </summary>
        BillAmountAlreadyPaidInFull = 91003,
        /// <summary>
        /// ยอดบิลไม่ถูกต้อง
        /// </summary>
        IncorrectBillAmount = 91004,
        /// <summary>
        /// มีข้อผิดพลาดระหว่างส่งข้อมูลไปยังธนาคาร กรุณาติดต่อฝ่ายสนับสนุนของทางบริษัท
        /// </summary>
        CannotProcessedPleaseContactSupport = 91002,
        /// <summary>
        /// หมดเวลา ลองใหม่ในภายหลัง
        /// </summary>
        RequestWasExpired = 91005,

    }

    /// <summary>
    /// Advanced feature error codes.
    /// </summary>
    public enum FlowAdvanceExceptionCode
    {

        ProductCodeDuplicate = 1,

        ContactCodeDuplicate = 1,

        /// <summary>
        /// An account used in an entry cannot be changed.
        /// </summary>
        CoaAlreadyUsedInAnEntry = 20001,
    }
    /// <summary>
    /// สร้าง code เอาไว้แยกว่า Exception อันไหน
    /// </summary>
    public enum InventoryExceptionCode
    {

        /// <summary>
        /// Inventory errors use odd codes from 4001.
        /// </summary>
        UpdateOnUsedInventory = 4001,

        ChangeDocumentDateError = 4003,

        StockNotEnough = 4005,
    }
    /// <summary>
    /// Codes in the 400s are request checks, 40000s mobile registration, 41000s push permission.
    /// </summary>
    public enum KBankPushToPayExceptionCode
    {
        /// <summary>
        /// ไม่พบเลขที่บิล
        /// </summary>
        BillCodeIsNotFound = 400,

        /// <summary>
        /// Document details ต้องมีไม่งั้น kbank ไม่ save data
        /// </summary>
        DocumentDetailsDoesNotExist = 401,

        /// <summary>
        /// ต้องส่งเลขบัญชีเสมอ
        /// </summary>
        ContactBankAccountNotGiven = 402,

        /// <summary>
        /// ยอดเอกสาร ต้องน้อยกว่า 50k บาท
        /// </summary>
        DocumentValueMoreThan50K = 403,

        /// <summary>
        /// ยอดเอกสาร ต้องมากกว่า 0
        /// </summary>
        DocumentValueIsNotNull = 404,

        /// <summary>
        /// เบอร์โทร ไม่ถูกต้อง
        /// </summary>
        IncorrectMobileNo = 40001,

        /// <summary>
        /// เบอร์นี้ได้ register ignore
        /// </summary>
        MobileIsAlreadyRegistered = 40002,

        /// <summary>
        /// สมัครกับเลขที่บิลนี้ เบอร์นี้ ยังไม่ได้ลง app connect
        /// </summary>
        MobileIsAlreadySendRequest = 40003,

        /// <summary>
        /// ไม่มี list ที่เบอร์โทรนี้ สมัครผ่าน Kbank
        /// </summary>
        MobileDidNotRegister = 41001,

        /// <summary>
        /// ไม่ได้ให้สิทธิ์ kbank push menu บริษัทนี้
        /// </summary>
        MobileIsNotAllowToPush = 41002,

        /// <summary>
        /// ข้อมูลบิลไม่ถูกต้อง เช่น ยอดส่งไม่ตรง
        /// </summary>
        BillDataIsInCorrect = 41003,

        /// <summary>
        /// Catch-all for errors returned by the bank API.
        /// </summary>
        KBankAPIError = 49000,
    }
    /// <summary>
    /// ชนิดของข้อความ
    /// </summary>
    public enum MessageTypes
    {
        /// <summary>
        /// สำเร็จ
        /// </summary>
        Success = 1,
        /// <summary>
        /// แนะนำ
        /// </summary>
        Info = 3,
        /// <summary>
        /// คำเตือน
        /// </summary>
        Warning = 5,
        /// <summary>
        /// ความผิดพลาด
        /// </summary>
        Error = 7,
    }

    /// <summary>
    /// Permission errors use odd codes from 30001, one per action.
    /// </summary>
    public enum PermissionExceptionCode
    {

        ToView = 30001,

        ToCreate = 30003,

        ToUpdate = 30005,

        ToDelete = 30007,
    }

    /// <summary>
    /// User errors use odd codes from 1001.
    /// </summary>
    public enum UserExceptionCode
    {

        MaxUers = 1001,

        UserExists = 1003,
    }

}
