/*
 * Pins down StringMath's text arithmetic and the DateTime month and year extensions. Money results
 * carry two decimals, and whole-number quantities stay integers. Unparsable text is, depending on
 * the method, passed through, counted as zero or skipped.
 */
using System;
using System.Collections.Generic;
using DB;
using DB.Extension;
using Xunit;

namespace DB.Tests
{
    public class StringMathTests
    {
        [Fact]
        public void MoneyArithmeticFormatsTwoDecimalsAndPassesBadInputThrough()
        {
            Assert.Equal("3.75", StringMath.AddMoneyStrings("1.25", "2.5"));
            Assert.Equal("7.50", StringMath.MultiplyMoneyStrings("2.5", "3"));
            // Bad input is handled differently by each operation: Add returns the bad left text,
            // Multiply returns the valid left operand, and Subtract gives 0.
            Assert.Equal("abc", StringMath.AddMoneyStrings("abc", "2"));
            Assert.Equal("1.25", StringMath.MultiplyMoneyStrings("1.25", "x"));
            Assert.Equal("0", StringMath.SubtractMoneyStrings("x", "1"));
            // Dividing by zero gives 0.00 rather than an error.
            Assert.Equal("0.00", StringMath.DivideMoneyStrings("5", "0"));
            // A 25 percent discount on 80 leaves 60.00, while 15 percent of 200 is 30.00.
            Assert.Equal("60.00", StringMath.PercentMoneyDiscount("80", "25"));
            Assert.Equal("30.00", StringMath.MultiplyMoneyPercent("200", "15"));
        }

        [Fact]
        public void QuantitiesStayIntegersUnlessADotAppears()
        {
            Assert.Equal("3", StringMath.AddNumberStrings("1", "2"));
            // A dot in either operand switches to two decimals: 1 + 2.5 gives 3.50.
            Assert.Equal("3.50", StringMath.AddNumberStrings("1", "2.5"));
            Assert.Equal("-1", StringMath.SubtractNumberStrings("2", "3"));
            Assert.Equal("$5.00", StringMath.ToMoney("5"));
            Assert.Equal("$5.50", StringMath.ToMoney("5.5"));
        }

        [Fact]
        public void ListTotalsAndAverages()
        {
            Assert.Equal("0", StringMath.AddList(new List<string>()));
            // x adds nothing to the sum but still counts in the divisor: (2 + 4) / 3 = 2.
            Assert.Equal("2", StringMath.AverageList(new List<string> { "2", "4", "x" }));
            // An empty list throws rather than returning a value.
            Assert.Throws<DivideByZeroException>(() => StringMath.AverageList(new List<string>()));
        }

        [Fact]
        public void HighAndLowCompareBadTextAsZeroAndKeepTheText()
        {
            Assert.Equal("10", StringMath.HighNumber("10", "9.5"));
            // x compares as zero yet comes back as the original text.
            Assert.Equal("x", StringMath.LowNumber("x", "3"));
            // a and b both count as zero, and the tie returns the second argument.
            Assert.Equal("b", StringMath.HighNumber("a", "b"));
        }

        [Fact]
        public void DayOfMonthExtensionsCoverLeapYearsAndYearEnds()
        {
            var d = new DateTime(2024, 2, 10, 13, 0, 0);
            Assert.Equal(new DateTime(2024, 2, 1), d.FirstDayOfMonth());
            // 2024 is a leap year, so February ends on the 29th.
            Assert.Equal(new DateTime(2024, 2, 29), d.LastDayOfMonth());
            Assert.Equal(new DateTime(2024, 1, 1), d.FirstDayOfYear());
            // LastDayOfYear lies in the last minute of 2024, and one tick later falls in 2025, so
            // it is the year's final tick.
            Assert.True(new DateTime(2024, 12, 31, 23, 59, 0) <= d.LastDayOfYear());
            Assert.Equal(2025, d.LastDayOfYear().AddTicks(1).Year);
        }
    }
}
