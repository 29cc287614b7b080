/*
 * Checks that the visible-row label the window writes into an expander header is one that the
 * header converter's pattern recognizes.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using NationalInstruments.DAQmx.SystemDesigner.SctWindow.Resources;
using Xunit;

namespace NationalInstruments.DAQmx.SystemDesigner.SctWindow.Tests
{
    public class VisibleRowCountLabelTests
    {
        [Fact]
        public void LabelAsTheWindowFormatsItMatchesTheConverterPattern()
        {
            // As ConfigurationWindow.UpdateExpanderVisibleRowsLabel formats it.
            var label = string.Format(CultureInfo.InvariantCulture, LocalizedStrings.VisibleRowCountLabel, 3, 10);

            Assert.Equal("(3 of 10 shown)", label);
            // The pattern is tried against a group title followed by the label, as in a header.
            Assert.Matches(new Regex(ExpanderHeaderVisibleRowsConverter.VisibleRowsLabelFormat), "Inputs " + label);
        }
    }
}
