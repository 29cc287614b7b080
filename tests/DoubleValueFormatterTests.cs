/*
 * Checks that DoubleValueFormatter writes five significant digits and the unit in the culture of
 * its arguments, and reads that text or a bare number back.
 */
using System.Globalization;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.DAQmx.SystemDesigner.Controls.TableCommon;
using Xunit;

namespace NationalInstruments.DAQmx.SystemDesigner.SctWindow.Tests
{
    public class DoubleValueFormatterTests
    {
        // Built as DataGridAnalogValueTextColumn builds it for a value in volts.
        private static readonly DoubleValueFormatter Formatter = new DoubleValueFormatter(
            DoubleFormattingMode.CompatibleWithConversion, 5, true, new MetricUnits("V", null), -1, MetricValueFormat.None);

        /// <summary>
        /// The formatter does not use the presenter, so null is enough.
        /// </summary>
        private static ValuePresenterArgs Args(string culture)
        {
            return new ValuePresenterArgs(null, new CultureInfo(culture));
        }

        /// <summary>
        /// G5 rounds 3.14159265 to 3.1416, and de-DE writes 2.5 with a decimal comma; the unit
        /// follows after a space.
        /// </summary>
        [Theory]
        [InlineData("en-US", 3.14159265, "3.1416 V")]
        [InlineData("de-DE", 2.5, "2,5 V")]
        public void FormatsFiveSignificantDigitsWithUnitInTheArgsCulture(string culture, double value, string expected)
        {
            Assert.Equal(expected, Formatter.FormatValueWithUnit(value, Args(culture)));
        }

        /// <summary>
        /// The trailing V is trimmed before parsing, and a number with no unit parses as it is.
        /// </summary>
        [Theory]
        [InlineData("en-US", "2.5 V", 2.5)]
        [InlineData("en-US", "-7.25", -7.25)]
        [InlineData("de-DE", "2,5 V", 2.5)]
        public void ParsesItsDisplayOrABareNumber(string culture, string text, double expected)
        {
            Assert.True(Formatter.TryParse(text, Args(culture), out double value));
            Assert.Equal(expected, value);
        }

        /// <summary>
        /// Null returns false before any trimming; "abc" fails the culture's number parse.
        /// </summary>
        [Theory]
        [InlineData("abc")]
        [InlineData(null)]
        public void RefusesTextThatIsNoNumber(string text)
        {
            Assert.False(Formatter.TryParse(text, Args("en-US"), out _));
        }
    }
}
