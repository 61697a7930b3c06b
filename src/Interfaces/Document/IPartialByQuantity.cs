namespace Dallanix.Data.Interfaces.Document
{
    /// <summary>
    /// Original figures kept before a partial by quantity changes them; null means no partial.
    /// </summary>
    public interface IPartialByQuantity
    {
        decimal? PartialOriginalSubTotal { get; set; }

        decimal? PartialOriginalDiscountAmount { get; set; }

        /// <summary>
        /// Use To Hold Discount Value ""(300.00)"" OR Discount Percentage ""(30)""
        /// </summary>
        decimal? PartialOriginalDiscount { get; set; }

        /// <summary>
        /// Use To Hold Discount Percentage Value ""(50)""
        /// </summary>
        decimal? PartialOriginalDiscountPercentage { get; set; }

        /// <summary>
        /// Original totals after discount and overall.
        /// </summary>
        decimal? PartialOriginalTotalAfterDiscount { get; set; }

        decimal? PartialOriginalGrandTotal { get; set; }
    }
}
