namespace Dallanix.Data
{
    /// <summary>
    /// A system tag for HashTagExtensions.AddSystemTags: Key becomes the tag text and Value the
    /// referenced document id.
    /// </summary>
    public class SystemTagsModel
    {
        public string Key { get; set; }
        public long Value { get; set; }
    }
}
