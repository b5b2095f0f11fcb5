/*
 * Checks that AcctNumberFormat, passed to string.Format as the format provider, writes a long as
 * twelve zero-padded digits, grouped 5-3-4 with dashes under H or h.
 */
using Welroren.MDA.Base;
using Xunit;

namespace MDA.Tests.Base
{
    public class AcctNumberFormatTests
    {
        [Theory]
        [InlineData(104254567890L, "{0:H}", "10425-456-7890")]
        [InlineData(14567890L, "{0}", "000014567890")]
        [InlineData(18779887654111L, "{0:h}", "18779-887-6541")]
        public void FormatsTwelveDigitAccountNumbers(long number, string format, string expected)
        {
            Assert.Equal(expected, string.Format(new AcctNumberFormat(), format, number));
        }
    }
}
