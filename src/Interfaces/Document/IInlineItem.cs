/*
 * Line item contract that exposes only its position number, No.
 */
namespace Dallanix.Data.Interfaces.Document
{
    public interface IInlineItem
    {

        int No { get; set; }
    }
}
