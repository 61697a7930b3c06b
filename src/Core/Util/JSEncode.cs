using System.Web;

namespace Core.Util
{
    public static class JSEncode
    {
        /// <summary>
        /// Escapes the text for use inside a JavaScript string literal (no quotes added).
        /// </summary>
        public static string EncodeJsString(string value)
        {
            return HttpUtility.JavaScriptStringEncode(value);
        }
    }
}
