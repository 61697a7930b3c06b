using System;
using Dallanix.Data;
using Dallanix.Data.Extensions;
using Xunit;

namespace Dallanix.Data.Tests
{
    public class StringExtensionsTests
    {
        [Fact]
        public void StringHelpers()
        {
            Assert.Equal(new DateTime(2024, 1, 31, 23, 59, 59), "20240131:235959".ToAISDateTime());
            Assert.Equal("DueDate", "due_date".ToPascalize());
            Assert.Equal(1.23m, 1.239m.DecimalPlaceNoRounding());
            Assert.Equal(-1.23m, (-1.239m).DecimalPlaceNoRounding());
            Assert.Equal(new DateTime(2024, 2, 29), new DateTime(2024, 2, 10).LastDayOfMonth());
        }

        [Fact]
        public void EmailSubstringCountsUtf8Bytes()
        {
            string thai = new string('ก', 30);
            Assert.Equal(new string('ก', 20) + "...", thai.EmailSubstring());
            Assert.Equal("short", "short".EmailSubstring());
        }
    }
}
