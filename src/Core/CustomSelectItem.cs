using System.Collections.Generic;

namespace Core
{
    /// <summary>
    /// A select item that also carries extra attributes (data-*), keyed by attribute name.
    /// </summary>
    public class CustomSelectItem
    {
        public CustomSelectItem()
        {
            AdditionalProperties = new Dictionary<string, string>();
        }

        public string Value { get; set; }

        public string Text { get; set; }

        public string IconClass { get; set; }

        public Dictionary<string, string> AdditionalProperties { get; set; }
    }
}
