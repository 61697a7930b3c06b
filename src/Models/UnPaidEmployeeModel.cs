namespace Dallanix.Data.Models
{
    /// <summary>
    /// An employee left unpaid in a payroll payment batch (PayrollPaymentViewModel.UnPaidEmployees).
    /// </summary>
    public class UnPaidEmployeeModel
    {
    }
}
