namespace Core.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// The last length characters, or the whole string when it is shorter.
        /// </summary>
        public static string GetLast(this string source, int length)
        {
            if (length >= source.Length)
            {
                return source;
            }
            return source.Substring(source.Length - length);
        }

        /// <summary>
        /// The string cut to at most maxLength characters.
        /// </summary>
        public static string ShortenTo(this string source, int maxLength)
        {
            if (source.Length <= maxLength)
            {
                return source;
            }
            return source.Substring(0, maxLength);
        }
    }
}
