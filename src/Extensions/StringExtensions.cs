namespace Dallanix.Data.Extensions {
  using System;
  using System.Globalization;
  using System.Linq;
  using System.Text;
  using System.Text.RegularExpressions;
  using Dallanix.Data.Exceptions;
  using Dallanix.Data.Models;

  /// <summary>
  /// STRING EXTENSIONS
  /// </summary>
  public static class StringExtensions {
    /// <summary>
    ///   Convert AIS string to datetime
    /// </summary>
    /// <param name="str">smart string date time</param>
    /// <param name="format">Date time format</param>
    /// <returns>DateTime of this string</returns>
    public static DateTime ToAISDateTime(this string str, AISDateTimeFormat format = AISDateTimeFormat.YearMonthDay) {
      try {
        if (format == AISDateTimeFormat.YearMonthDay) {
          // Expects text like "20240131:235959", read in the Gregorian calendar whatever the
          // current culture.
          return DateTime.ParseExact(str, "yyyyMMdd:HHmmss", CultureInfo.InvariantCulture);
        }

        // Formats other than YearMonthDay give DateTime.MinValue, not an error.
        return default(DateTime);
      } catch (Exception ex) {
        // Rethrown as a plain Exception carrying only the message, so the original type and stack
        // are lost.
        throw new Exception(ex.Message);
      }
    }

    /// <summary>
    /// Converts underscores to pascalized string
    /// </summary>
    /// <param name="input">The string to convert</param>
    /// <returns>Pascalized string</returns>
    public static string ToPascalize(this string input) {
      // Removes underscores and capitalizes the following letter and the first letter, e.g.
      // "due_date" gives "DueDate".
      return Regex.Replace(input, "(?:^|_)(.)", match => match.Groups[1].Value.ToUpper());
    }

    /// <summary>
    /// Converts enum to camelized string
    /// </summary>
    /// <param name="input">The enum input</param>
    /// <returns>Camelized string</returns>
    public static string ToCamelize(this Enum input) {
      string _pascalize = input.ToString().ToPascalize();

      // Throws on an empty string.
      return _pascalize.Substring(0, 1).ToLower() + _pascalize.Substring(1);
    }

    /// <summary>
    /// Gets the substring for email utf8
    /// </summary>
    /// <param name="text">Big text</param>
    /// <param name="length">Default email subject length is 60 for thai language</param>
    /// <returns>Smaller string</returns>
    public static string EmailSubstring(this string text, int length = 60) {
      // Length is measured in UTF-8 bytes, not characters; a Thai character takes 3 bytes, so 60
      // bytes hold about 20.
      if (Encoding.UTF8.GetByteCount(text) <= length) {
        return text;
      } else {
        // The "..." suffix adds 3 bytes past the limit; each step re-measures the prefix, so cost
        // grows quadratically with length.
        return new string(text
            .TakeWhile((c, i) => Encoding.UTF8.GetByteCount(text.Substring(0, i + 1)) <= length)
            .ToArray()
        ) + "...";
      }
    }

    /// <summary>
    /// Generates the GUID token
    /// </summary>
    /// <returns>strip unnecessary character from base64 </returns>
    public static string GetUniqueGuidToken() {
      // Strips '=' padding and '+', leaving '/' in place; a 16-byte GUID gives 22 characters
      // before '+' removal.
      return Convert.ToBase64String(Guid.NewGuid().ToByteArray()).Replace("=", "").Replace("+", "");
    }

    /// <summary>
    ///   This function should mimic the same functionality as Java will.
    /// </summary>
    /// <param name="d">The decimal to convert</param>
    /// <param name="decimalPlaces">The decimal places.</param>
    /// <returns>decimal.</returns>
    public static decimal DecimalPlaceNoRounding(this decimal d, int decimalPlaces = 2) {
      // Scales by 10^decimalPlaces through a double-to-string-to-decimal round trip, e.g. 2 places
      // multiplies by 100.
      d *= decimal.Parse(Math.Pow(10.0, decimalPlaces).ToString());
      // Truncation drops digits toward zero, e.g. 1.239 gives 1.23 and -1.239 gives -1.23.
      d = Math.Truncate(d);
      d /= decimal.Parse(Math.Pow(10.0, decimalPlaces).ToString());

      return d;
    }
  }
}
