/*
 * Extends the document contract with payment data. It holds the amounts collected, outstanding and
 * withheld, and the payment method and date. It also holds cheque and bank transfer details,
 * leftover and deduction amounts with their types, and a referenced document's status. The cheque,
 * credit card, petty cash and other-channel interfaces build on it.
 */
using System;

namespace Dallanix.Data
{
    public interface IPayableDocument : IDocument
    {
        bool Reconciled { get; set; }

        decimal Collected { get; set; }

        decimal Outstanding { get; set; }

        decimal PaymentWithHeld { get; set; }

        PaymentMethod? MethodPayment { get; set; }

        int? Withholding { get; set; }

        decimal? Charge { get; set; }

        DateTime? DatePayment { get; set; }

        string CheckNumber { get; set;}

        DateTime? CheckDatePaid { get; set; }

        string BankAccountNumber { get; set; }

        string CheckBankId { get; set; }

        string TransferBankId { get; set; }

        long? BankAccountId { get; set; }

        decimal? RemainingCollected { get; set; }

        RemainingCollectedType? RemainingCollectedType { get; set; }

        decimal? DeductionAmount { get; set; }

        DeductionType? PaymentDeductionType { get; set; }

        DeductionType? DocumentDeductionType { get; set; }

        /// <summary>
        /// Same status pair as in ICumulativeDocument, kept both as a number and as text.
        /// </summary>
        int RefDocumentStatus { get; set; }

        string RefDocumentStatusString { get; set; }
    }
}
