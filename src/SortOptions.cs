namespace Dallanix.Data
{
    /// <summary>
    /// One sort key: the member name (dotted for a nested member) and its direction.
    /// </summary>
    public class SortOptions
    {
        public string name { get; set; }
        public OrderBy sortOrder { get; set; }
    }
}
