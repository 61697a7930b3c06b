namespace Core
{
    /// <summary>
    /// A select-list item.
    /// </summary>
    public class ListItem
    {
        public string Text { get; set; }

        public string Value { get; set; }
    }
}
