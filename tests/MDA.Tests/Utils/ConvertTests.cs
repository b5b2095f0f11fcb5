/*
 * These tests pin down how TConvert turns values into SQL and filter literals, converts database
 * nulls and text into typed defaults, and packs timestamps into bytes. They also cover parsing
 * text by a TDataType and comparing values of mixed types. Each test calls the extension or static
 * members directly and checks the exact output, so a change to literal formats or null handling
 * shows up here first.
 */
using System;
using Welroren.MDA.Utils;
using Xunit;

namespace MDA.Tests.Utils
{
    /// <summary>TConvert: SQL literals, null-safe conversions, timestamps, text to typed values, value comparison.</summary>
    public class ConvertTests
    {
        [Fact]
        public void ValueToSqlStrWritesLiteralsByType()
        {
            Guid g = Guid.NewGuid();
            Assert.Equal("null", TConvert.ValueToSqlStr(null));
            Assert.Equal("null", DBNull.Value.ValueToSqlStr());
            // Booleans are written as the digit 1 rather than a keyword. Enum values are written
            // as their underlying integer, so the expected text is built from the cast.
            Assert.Equal("1", true.ValueToSqlStr());
            Assert.Equal(((int)TWhereOperator.Like).ToString(), TWhereOperator.Like.ValueToSqlStr());
            // Embedded single quotes are doubled inside the quoted literal.
            Assert.Equal("'O''Neil'", "O'Neil".ValueToSqlStr());
            Assert.Equal("'" + g + "'", g.ValueToSqlStr());
            // A date with no time part still gets a zero time, while a time with milliseconds
            // writes them after a colon rather than a dot.
            Assert.Equal("'2024-03-05 00:00:00'", new DateTime(2024, 3, 5).ValueToSqlStr());
            Assert.Equal("'2024-03-05 10:20:30:040'", new DateTime(2024, 3, 5, 10, 20, 30, 40).ValueToSqlStr());
            // Dates are clamped into a fixed window. A year-1900 date is raised to the lower bound
            // of 1912, and DateTime.MaxValue is lowered to the last day of year 3000.
            Assert.Equal("'1912-01-01 00:00:00'", new DateTime(1900, 1, 1).ValueToSqlStr());
            Assert.Equal("'3000-12-31 00:00:00'", DateTime.MaxValue.ValueToSqlStr());
            // Filter literals use hash delimiters and slash separators, not the quoted SQL form.
            Assert.Equal("#2024/03/05#", TConvert.ValueToFilterStr(new DateTime(2024, 3, 5)));
        }

        [Fact]
        public void NullsAndEmptyTextConvertToDefaults()
        {
            Assert.Equal(0, DBNull.Value.ToInt());
            Assert.Equal(0, "".ToInt());
            Assert.Equal(12, "12".ToInt());
            Assert.Equal(0L, ((object)null).ToLong());
            Assert.False(DBNull.Value.ToBoolean());
            // A null date becomes DateTimeHelper.MinDate, not DateTime.MinValue.
            Assert.Equal(DateTimeHelper.MinDate, DBNull.Value.ToDateTime());
            // Text in the standard form, with milliseconds after a colon, parses back to the exact
            // DateTime.
            Assert.Equal(new DateTime(2024, 3, 5, 10, 20, 30, 40), "2024-03-05 10:20:30:040".ToDateTime());
            Assert.Equal("", TConvert.ToString(DBNull.Value));
            Assert.Equal("2024-03-05", TConvert.ToString(new DateTime(2024, 3, 5)));
            Assert.Equal(Guid.Empty, TConvert.ToGuid(DBNull.Value));
            Assert.Null(DBNull.Value.ToBinary());
            // Text that is not binary data throws an ApplicationException instead of giving null
            // the way DBNull does.
            Assert.Throws<ApplicationException>(() => "x".ToBinary());
        }

        /// <summary>
        /// IsAsNull counts numeric zero, whether int or double, and the empty string as null, as
        /// well as null itself.
        /// </summary>
        [Theory]
        [InlineData(null, true)]
        [InlineData("", true)]
        [InlineData(0, true)]
        [InlineData(0.0, true)]
        [InlineData("x", false)]
        [InlineData(1, false)]
        public void IsAsNullTreatsZeroAndEmptyAsNull(object value, bool expected)
        {
            Assert.Equal(expected, value.IsAsNull());
        }

        [Fact]
        public void TimestampsRoundTripThroughBigEndianBytes()
        {
            // The long is written big-endian into eight bytes. 0x0102030405 needs five bytes, so
            // three leading zero bytes come first.
            byte[] bytes = TConvert.ToBinary(0x0102030405L);
            Assert.Equal(new byte[] { 0, 0, 0, 1, 2, 3, 4, 5 }, bytes);
            Assert.Equal(bytes, (byte[])TConvert.ToBytes(0x0102030405L));
            Assert.Equal(0x0102030405L, ((object)bytes).ToTimestamp());
            // A plain int is also accepted as a timestamp, and DBNull gives 0.
            Assert.Equal(7L, ((object)7).ToTimestamp());
            Assert.Equal(0L, DBNull.Value.ToTimestamp());
            // Because the bytes are big-endian, comparing them byte by byte follows numeric order:
            // ...05 sorts before ...06.
            Assert.True(TConvert.CompareValue(bytes, TConvert.ToBinary(0x0102030406L)) < 0);
        }

        /// <summary>
        /// Boolean text is read from the two Chinese words shown, mapping to true and false
        /// respectively.
        /// </summary>
        [Theory]
        [InlineData("是", TDataType.Boolean, true)]
        [InlineData("否", TDataType.Boolean, false)]
        [InlineData("12", TDataType.Int32, 12)]
        [InlineData("2.5", TDataType.Double, 2.5)]
        public void StrToValueParsesByDataType(string text, TDataType type, object expected)
        {
            Assert.Equal(expected, TConvert.StrToValue(text, type));
        }

        [Fact]
        public void StrToValueReadsHexAsBinary()
        {
            // A 0x prefix marks hex digits, read in pairs: 0A is 10 and 0B is 11.
            Assert.Equal(new byte[] { 10, 11 }, TConvert.StrToValue("0x0A0B", TDataType.Binary));
        }

        /// <summary>
        /// Mixed types are compared by value. An int is less than a larger long, true ranks above
        /// 0, and the uint 4000000000 stays above 1 instead of wrapping to a negative int.
        /// </summary>
        [Theory]
        [InlineData(1, 2L, -1)]
        [InlineData("b", "a", 1)]
        [InlineData(true, 0, 1)]
        [InlineData(4000000000u, 1L, 1)]
        public void CompareValueAcrossTypes(object a, object b, int sign)
        {
            Assert.Equal(sign, Math.Sign(TConvert.CompareValue(a, b)));
        }
    }
}
