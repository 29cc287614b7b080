// Stand-in for the platform's ValuePresenterArgs, with the members the library calls.
using System.Globalization;

namespace NationalInstruments.Controls.Primitives
{
    /// <summary>
    /// What a value formatter is given besides the value: the culture to format and parse in.
    /// </summary>
    public class ValuePresenterArgs
    {
        public ValuePresenterArgs(object presenter, CultureInfo culture)
        {
            Culture = culture;
        }

        public CultureInfo Culture { get; }
    }
}
