using Newtonsoft.Json;

namespace Core
{
    /// <summary>
    /// JSON in the style of JavaScriptSerializer: dates as "\/Date(ms)\/" (ms since 1970 UTC;
    /// unspecified and local times count as local and carry their offset, "\/Date(ms+0700)\/"),
    /// enums as numbers, and &lt; &gt; &amp; ' escaped so the
    /// text can sit inside a page.
    /// </summary>
    public static class CustomJavaScriptSerializer
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            DateFormatHandling = DateFormatHandling.MicrosoftDateFormat,
            StringEscapeHandling = StringEscapeHandling.EscapeHtml
        };

        public static string Serialize(object obj)
        {
            return JsonConvert.SerializeObject(obj, Settings);
        }
    }
}
