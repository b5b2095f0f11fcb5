/*
 * Checks the field formatters under the invariant culture, so the decimal point is '.' and the
 * thousands separator is ','. Field creates an MDField, optionally gives it a FieldDefine carrying
 * DecLen and IsDisplayZero, and attaches the formatter that the builder builds from an in-memory
 * definition. Show and Parse go through FormatValue and ParseValue, and both assert that the call
 * reports success. The cases cover bool, int, double, decimal, string and Guid, blank and DBNull
 * values, and field events that run after the formatter.
 */
using System;
using System.Globalization;
using System.Threading;
using Welroren.MDA.Base;
using Xunit;

namespace MDA.Tests.Base
{
    /// <summary>Field formatters as MDField uses them: the builder initialises the definition, Build makes the formatter,
    /// MDField.FormatValue/ParseValue convert between stored value and display text (grid and editors).</summary>
    public class FormatterTests : IDisposable
    {
        /// <summary>
        /// Field initialisers run before the constructor body, so this captures the culture before
        /// it is switched, and Dispose restores it after each test.
        /// </summary>
        readonly CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        public FormatterTests() { Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture; }
        public void Dispose() { Thread.CurrentThread.CurrentCulture = culture; }

        static MDField Field(Type type, IFieldFormatterBuilder builder, string display, string edit, FieldDefine define = null)
        {
            MDField f = new MDField("F", type);
            if (define != null)
                InMemoryModel.WithDefine(f, define);
            f.Formatter = builder.Build(f, InMemoryModel.Formatter(builder, display, edit));
            return f;
        }

        static object Show(MDField f, object value)
        {
            // The seed value makes a formatter that never writes the display value fail the
            // comparison.
            object display = "untouched";
            Assert.True(f.FormatValue(null, null, ref display, value));
            return display;
        }

        static object Parse(MDField f, string text)
        {
            object value = text;
            Assert.True(f.ParseValue(null, null, f.DataType, ref value));
            return value;
        }

        /// <summary>
        /// Worked: "是/否" shows its first word for true and its second for false, and a comma
        /// separates words too. An empty format shows true and false as text. A single word "Y"
        /// shows for true and nothing for false.
        /// </summary>
        [Theory]
        [InlineData("是/否", true, "是")]
        [InlineData("是/否", false, "否")]
        [InlineData("Yes,No", false, "No")]
        [InlineData("", true, "true")]
        [InlineData("", false, "false")]
        [InlineData("Y", true, "Y")]
        [InlineData("Y", false, "")]
        public void BoolShowsTheWordOfItsDisplayFormat(string displayFormat, bool value, string expected)
        {
            MDField f = Field(typeof(bool), new BoolFormatterBuilder(), displayFormat, null);
            Assert.Equal(expected, Show(f, value));
            Assert.Equal("", Show(f, DBNull.Value));
        }

        [Fact]
        public void BoolParsesTypedText()
        {
            MDField f = Field(typeof(bool), new BoolFormatterBuilder(), "Y/N", null);
            Assert.Equal(true, Parse(f, "true"));
            Assert.Equal(false, Parse(f, "false"));
        }

        [Theory]
        [InlineData(true, 1234, "1,234")]
        [InlineData(true, 0, "0")]
        [InlineData(false, 0, "")]
        public void IntUsesDisplayFormatAndHidesZeroUnlessDisplayZero(bool displayZero, int value, string expected)
        {
            // "#,##0" turns 1234 into 1,234. With IsDisplayZero off, 0 shows as empty. Int fields
            // are right-aligned.
            MDField f = Field(typeof(int), new IntFormatterBuilder(), "#,##0", null, InMemoryModel.Field("F", "IsDisplayZero", displayZero, "DecLen", 2));
            Assert.Equal(expected, Show(f, value));
            Assert.Equal("", Show(f, DBNull.Value));
            Assert.Equal(TFieldAlign.Right, f.Align);
        }

        /// <summary>
        /// Worked: DecLen 2 rounds 1234.567 to 1,234.57, and DecLen -1 gives four decimals,
        /// 1,234.5670. With IsDisplayZero off, 0 is empty. A null value always shows as empty.
        /// </summary>
        [Theory]
        [InlineData(typeof(double), 2, true, 1234.567, "1,234.57")]
        [InlineData(typeof(double), -1, true, 1234.567, "1,234.5670")]
        [InlineData(typeof(double), 2, false, 0.0, "")]
        [InlineData(typeof(decimal), 2, true, 1234.567, "1,234.57")]
        [InlineData(typeof(decimal), -1, true, 1234.567, "1,234.5670")]
        [InlineData(typeof(decimal), 2, false, 0.0, "")]
        [InlineData(typeof(decimal), 2, true, 0.0, "0.00")]
        public void NumbersShowTheFieldsDecimals(Type type, int decLen, bool displayZero, double value, string expected)
        {
            IFieldFormatterBuilder b = type == typeof(double) ? (IFieldFormatterBuilder)new DoubleFormatterBuilder() : new DecimalFormatterBuilder();
            MDField f = Field(type, b, null, null, InMemoryModel.Field("F", "DecLen", decLen, "IsDisplayZero", displayZero));
            // Attribute arguments cannot be decimal, so the double test value is converted to the
            // field's type here.
            Assert.Equal(expected, Show(f, Convert.ChangeType(value, type)));
            Assert.Equal("", Show(f, null));
        }

        [Theory]
        [InlineData(typeof(int), "42", 42)]
        [InlineData(typeof(double), "1.5", 1.5)]
        [InlineData(typeof(decimal), "2.25", 2.25)]
        public void NumbersParseTextAndBlankAsNull(Type type, string text, double expected)
        {
            IFieldFormatterBuilder b = type == typeof(int) ? new IntFormatterBuilder()
                : type == typeof(double) ? (IFieldFormatterBuilder)new DoubleFormatterBuilder() : new DecimalFormatterBuilder();
            MDField f = Field(type, b, "0", null, InMemoryModel.Field("F", "DecLen", 2, "IsDisplayZero", true));
            // Parsing returns the field's own type, a blank text gives DBNull, and text that is
            // not a number throws FormatException.
            object v = Parse(f, text);
            Assert.IsType(type, v);
            Assert.Equal(expected, Convert.ToDouble(v));
            Assert.Equal(DBNull.Value, Parse(f, ""));
            Assert.Throws<FormatException>(() => Parse(f, "abc"));
        }

        /// <summary>
        /// By default the text is trimmed. ToUpper and ToLower change case, NoTrim keeps the
        /// spaces, and options combine with a comma. Text of spaces alone parses to DBNull.
        /// </summary>
        [Theory]
        [InlineData("", "  Ab c ", "Ab c")]
        [InlineData("ToUpper", " ab ", "AB")]
        [InlineData("ToLower", "AB", "ab")]
        [InlineData("NoTrim", " ab ", " ab ")]
        [InlineData("ToUpper, NoTrim", " ab ", " AB ")]
        [InlineData("ToUpper", "   ", null)]
        public void StringAppliesItsEditOptions(string editFormat, string text, string expected)
        {
            MDField f = Field(typeof(string), new StringFormatterBuilder(), null, editFormat);
            Assert.Equal(expected ?? (object)DBNull.Value, Parse(f, text));
            Assert.Equal("x", Show(f, "x"));
            Assert.Equal("", Show(f, DBNull.Value));
        }

        [Fact]
        public void GuidShowsInItsFormatAndParsesText()
        {
            Guid g = new Guid("0f8fad5b-d9cb-469f-a165-70867728950e");
            // The "N" format writes the digits without hyphens. Parsing also accepts the braced
            // upper-case form, and a null parses to DBNull.
            MDField f = Field(typeof(Guid), new GuidFormatterBuilder(), "N", null);
            Assert.Equal("0f8fad5bd9cb469fa16570867728950e", Show(f, g));
            Assert.Equal("", Show(f, DBNull.Value));
            Assert.Equal(g, Parse(f, "{0F8FAD5B-D9CB-469F-A165-70867728950E}"));
            object none = null;
            Assert.True(f.ParseValue(null, null, typeof(Guid), ref none));
            Assert.Equal(DBNull.Value, none);
        }

        [Fact]
        public void FieldEventsRunAfterTheFormatter()
        {
            MDField f = Field(typeof(int), new IntFormatterBuilder(), "0", null);
            // The formatter's "7" is wrapped as "<7>", and the parsed 5 is already an int when the
            // event doubles it to 10.
            f.FieldValueFormating += (s, e) => e.DisplayValue = "<" + e.DisplayValue + ">";
            f.FieldValueParsing += (s, e) => e.Value = (int)e.Value * 2;
            Assert.Equal("<7>", Show(f, 7));
            Assert.Equal(10, Parse(f, "5"));
        }
    }
}
