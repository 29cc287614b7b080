/*
 * Defines an inheritable attached bool flag, IsHighlighted, which defaults to false, so setting it
 * on an element passes it down to descendants.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace NationalInstruments.DAQmx.SystemDesigner.SctWindow
{
    public static class HighlightExtension
    {
        public static readonly DependencyProperty IsHighlightedProperty = DependencyProperty.RegisterAttached("IsHighlighted", typeof(bool),
           typeof(HighlightExtension), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));

        public static void SetIsHighlighted(DependencyObject element, bool value)
        {
            element.SetValue(IsHighlightedProperty, value);
        }
        /// <summary>
        /// The getter returns the flag as a double: 1 for true, 0 for false.
        /// </summary>
        public static double GetIsHighlighted(DependencyObject element)
        {
            return System.Convert.ToDouble(element.GetValue(IsHighlightedProperty));
        }
    }
}
