/*
 * Shows and edits a PhysicalValue row property in a DataGrid column. The column's binding path is
 * used to fetch the PhysicalValue from the row by reflection. A new binding to that object's Value
 * is then made through the nested converter. The display element shows formatted text with units,
 * or disables the cell when there is no value, and the editing element is a TextBox that takes
 * focus. The converter formats doubles with units on the way in, and on the way out it parses
 * typed text and clamps it into the value's range.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using NationalInstruments.DAQmx.SystemDesigner.Controls;
using NationalInstruments.DAQmx.SystemDesigner.Controls.TableCommon;

namespace NationalInstruments.DAQmx.SystemDesigner.SctWindow
{
    public class DataGridAnalogValueTextColumn : DataGridBoundColumn
    {
        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            TextBox textBox = new TextBox();

            Binding columnBinding = Binding as Binding;
            // The column's Binding must be a plain Binding whose Path is a single property name on
            // the row, since that name is looked up with GetProperty and the result is cast to
            // PhysicalValue.
            PhysicalValue presenter = (PhysicalValue)dataItem.GetType().GetProperty(columnBinding.Path.Path).GetValue(dataItem);

            // The formatter is built from this presenter's own units, so each cell shows and
            // parses text in its value's unit.
            var formatter = new DoubleValueFormatter(
                DoubleFormattingMode.CompatibleWithConversion,
                5,
                true,
                new MetricUnits(presenter.Units, null),
                -1,
                MetricValueFormat.None
                );

            // Binds to the PhysicalValue rather than the row, so the converter receives the raw
            // double Value.
            Binding valueBinding = new Binding()
            {
                Source = presenter,
                Path = new PropertyPath("Value"),
                Converter = new PhysicalValueParser(formatter, presenter.GetRange())
            };
            textBox.SetBinding(TextBox.TextProperty, valueBinding);

            // Focuses the box once it is loaded into the visual tree, so typing goes straight into
            // the cell when editing starts.
            textBox.Loaded += delegate {
                textBox.Focus();
            };

            return textBox;
        }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            TextBlock textBlock = new TextBlock();

            Binding columnBinding = Binding as Binding;
            PhysicalValue presenter = (PhysicalValue)dataItem.GetType().GetProperty(columnBinding.Path.Path).GetValue(dataItem);

            if (presenter.HasValue)
            {
                var formatter = new DoubleValueFormatter(
                    DoubleFormattingMode.CompatibleWithConversion,
                    5,
                    true,
                    new MetricUnits(presenter.Units, null),
                    -1,
                    MetricValueFormat.None
                    );

                Binding valueBinding = new Binding()
                {
                    Source = presenter,
                    Path = new PropertyPath("Value"),
                    Converter = new PhysicalValueParser(formatter, presenter.GetRange())
                };
                textBlock.SetBinding(TextBlock.TextProperty, valueBinding);

                cell.IsEnabled = true;
            }
            else
            {
                // With no value, the cell shows an empty TextBlock and is disabled, so it can't be
                // entered for editing.
                cell.IsEnabled = false;
            }

            return textBlock;
        }

        private class PhysicalValueParser : IValueConverter
        {
            private DoubleValueFormatter _valueFormatter;
            private NationalInstruments.Controls.Range<double> _valueRange;

            public PhysicalValueParser(DoubleValueFormatter valueFormatter)
                : this(valueFormatter, new NationalInstruments.Controls.Range<double>(Double.NegativeInfinity, Double.PositiveInfinity))
            {

            }

            public PhysicalValueParser(DoubleValueFormatter valueFormatter, NationalInstruments.Controls.Range<double> valueRange)
            {
                _valueFormatter = valueFormatter;
                _valueRange = valueRange;
            }

            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                // Uses the current UI culture and ignores the culture the binding passes in.
                return _valueFormatter.FormatValueWithUnit((double)value, new NationalInstruments.Controls.Primitives.ValuePresenterArgs(null, System.Globalization.CultureInfo.CurrentUICulture));
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                if (!_valueFormatter.TryParse(value as string, new NationalInstruments.Controls.Primitives.ValuePresenterArgs(null, System.Globalization.CultureInfo.CurrentUICulture),  out double parsedValue))
                {
                    // Text that fails to parse is handed back exactly as it came.
                    return value;
                }

                // Clamps the parsed number into the range and returns it as invariant-culture
                // text. For example, with a range of 0 to 10, input that parses to 12.5 gives
                // "10".
                return Math.Min(Math.Max(parsedValue, _valueRange.Minimum), _valueRange.Maximum).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }
    }
}
