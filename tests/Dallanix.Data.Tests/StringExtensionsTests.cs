/*
 * Checks the string, decimal and date extension helpers and the vendor entity rule in a handful of
 * direct asserts. The date parse is run again under the Thai culture, and the culture is restored
 * afterwards because the tests share one process. The decimal helper cuts digits toward zero, and
 * the email helper shortens text by its UTF-8 byte count, not its character count.
 */
using System;
using Dallanix.Data;
using Dallanix.Data.Extensions;
using Dallanix.Data.Models.Mongo;
using Xunit;

namespace Dallanix.Data.Tests
{
    public class StringExtensionsTests
    {
        [Fact]
        public void StringHelpers()
        {
            Assert.Equal(new DateTime(2024, 1, 31, 23, 59, 59), "20240131:235959".ToAISDateTime());
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            // th-TH uses the Buddhist calendar by default, so this checks that the parse does not
            // depend on the current culture's calendar.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("th-TH");
            try { Assert.Equal(new DateTime(2024, 1, 31, 23, 59, 59), "20240131:235959".ToAISDateTime()); }
            finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
            Assert.Equal("DueDate", "due_date".ToPascalize());
            Assert.Equal(1.23m, 1.239m.DecimalPlaceNoRounding());
            // Digits are cut toward zero: -1.239 becomes -1.23, not -1.24.
            Assert.Equal(-1.23m, (-1.239m).DecimalPlaceNoRounding());
            // 2024 is a leap year, so February ends on the 29th.
            Assert.Equal(new DateTime(2024, 2, 29), new DateTime(2024, 2, 10).LastDayOfMonth());
            Assert.Equal(new DateTime(2023, 2, 1), new DateTime(2023, 2, 10, 13, 5, 0).FirstDayOfMonth());
            Assert.Equal(28, new DateTime(2023, 2, 10).DaysInMonth());
            Assert.Equal("templateA4", DocumentTemplates.Template_A4.ToCamelize());
            Assert.Equal(1.234m, 1.23456m.DecimalPlaceNoRounding(3));
            // A text that is not yyyyMMdd:HHmmss comes back as a plain Exception.
            Assert.IsType<Exception>(Record.Exception(() => "2024-01-31".ToAISDateTime()));
            string token = StringExtensions.GetUniqueGuidToken();
            // The token must stay within 22 characters and hold neither = nor +; the next line
            // checks that two calls differ.
            Assert.True(token.Length <= 22 && !token.Contains("=") && !token.Contains("+"), token);
            Assert.NotEqual(token, StringExtensions.GetUniqueGuidToken());
        }

        [Theory]
        [InlineData("ABC Co.,Ltd", Entity.Juristic)]
        [InlineData("Somchai Jaidee", Entity.Layperson)]
        [InlineData("Tropical Property Shop", Entity.Layperson)]
        public void VendorEntityFromLegalFormMarkers(string name, Entity entity)
        {
            // A legal-form marker such as Co.,Ltd makes a name Juristic; names without one, even a
            // shop's name, are Layperson.
            Assert.Equal(entity, TaxDocument.GetVendorEntity(name));
        }

        [Fact]
        public void EmailSubstringCountsUtf8Bytes()
        {
            string thai = new string('ก', 30);
            // Each ก takes three UTF-8 bytes, so 30 of them make 90 bytes; the result keeps 20 of
            // them (60 bytes) and adds an ellipsis.
            Assert.Equal(new string('ก', 20) + "...", thai.EmailSubstring());
            Assert.Equal("short", "short".EmailSubstring());
            // 61 ASCII letters are 61 bytes, one over the 60 kept, so the cut happens here too,
            // while five bytes stay whole.
            Assert.Equal(new string('a', 60) + "...", new string('a', 61).EmailSubstring());
        }
    }
}
