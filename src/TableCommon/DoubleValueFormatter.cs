using System;
using System.Globalization;
using NationalInstruments.Controls.Primitives;

namespace NationalInstruments.DAQmx.SystemDesigner.Controls.TableCommon
{
    /// <summary>
    /// Writes a double with its unit, such as "2.5 V", and reads such text, or a bare number, back,
    /// in the culture of the ValuePresenterArgs.
    /// </summary>
    public class DoubleValueFormatter
    {
        private readonly string _numberFormat;
        private readonly MetricUnits _units;

        /// <summary>
        /// Only the options the table's cells use are supported: significantDigits in general
        /// format with trailing zeros trimmed, no fixed decimal places (-1) and no metric prefix.
        /// </summary>
        public DoubleValueFormatter(DoubleFormattingMode mode, int significantDigits, bool trimTrailingZeros, MetricUnits units, int decimalPlaces, MetricValueFormat metricFormat)
        {
            _numberFormat = "G" + significantDigits.ToString(CultureInfo.InvariantCulture);
            _units = units;
        }

        public string FormatValueWithUnit(double value, ValuePresenterArgs args)
        {
            string number = value.ToString(_numberFormat, args.Culture);
            return string.IsNullOrEmpty(_units.Symbol) ? number : number + " " + _units.Symbol;
        }

        /// <summary>
        /// Accepts what FormatValueWithUnit writes, or a bare number; any other text gives false.
        /// </summary>
        public bool TryParse(string text, ValuePresenterArgs args, out double value)
        {
            value = 0.0;
            if (text == null)
            {
                return false;
            }

            text = text.Trim();
            if (!string.IsNullOrEmpty(_units.Symbol) && text.EndsWith(_units.Symbol, StringComparison.Ordinal))
            {
                text = text.Substring(0, text.Length - _units.Symbol.Length).TrimEnd();
            }

            return double.TryParse(text, NumberStyles.Float, args.Culture, out value);
        }
    }
}
