/*
 * Splits a header string such as "Inputs (3 of 10 shown)" into its label and its row-count part
 * for binding. With the parameter "VisibleRowsLabel" it returns the count part, and otherwise it
 * returns the text before it. Text without the pattern is returned whole.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Data;

namespace NationalInstruments.DAQmx.SystemDesigner.SctWindow
{
    public class ExpanderHeaderVisibleRowsConverter : IValueConverter
    {
        public const string VisibleRowsLabelFormat = @"\([0-9]+\sof\s[0-9]+\sshown\)";

        public object Convert(object value,
                              Type targetType,
                              object parameter,
                              CultureInfo culture)
        {
            string text = value as string;
            var visibleRowsRegex = new Regex(VisibleRowsLabelFormat);

            Match rowsMatch = visibleRowsRegex.Match(text);

            if (!rowsMatch.Success)
            {
                return text;
            }

            int matchStartIndex = rowsMatch.Index;
            int matchLength = rowsMatch.Length;

            // Takes the text up to one character before the match, which drops the separator. For
            // "Inputs (3 of 10 shown)" the match starts at 7, giving "Inputs". A match at index 0
            // gives an empty label.
            string labelText = matchStartIndex > 0 ? text.Substring(0, matchStartIndex - 1) : String.Empty; //remove a space between the two strings.
            string visibleRowsText = text.Substring(matchStartIndex, matchLength);

            if ((parameter as string) == "VisibleRowsLabel")
            {
                return visibleRowsText;
            }

            return labelText;
        }

        public object ConvertBack(object value,
                                Type targetType,
                                object parameter,
                                CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
