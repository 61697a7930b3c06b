/*
 * Adds an optional cheque deposit date, deposit bank id and cashing date to the payable document
 * contracts.
 */
namespace Dallanix.Data{
    using System;
    
    public interface IPayableChequeReceivedDocument : IPayableDocument, IDocument
    {
        System.DateTime? ChequeDepositDate { get; set; }
        System.Int64? ChequeDepositBankId { get; set; }
        Nullable<System.DateTime> ChequeCashingDate { get; set; }
    }
}
