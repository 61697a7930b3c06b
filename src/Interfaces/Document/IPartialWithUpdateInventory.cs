namespace Dallanix.Data.Interfaces.Document
{
    /// <summary>
    /// Null means the partial mode was never chosen.
    /// </summary>
    public interface IPartialWithUpdateInventory
    {
        /// <summary>
        /// True = แบบที่ปรับสต๊อก, False = แบบไม่ปรับสต๊อก (คือ Partial by quantity)
        /// </summary>
        bool? IsPartialWithUpdateInventory { get; set; }
    }
}
