/*
 * Holds a plain pair of strings, a name and a value, with no behaviour.
 */
namespace Dallanix.Data.Models.Mongo
{
    public class BookOfAccountIndex
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
