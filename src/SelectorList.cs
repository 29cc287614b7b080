using System.Collections.Generic;

namespace NationalInstruments.DAQmx.SystemDesigner.Controls
{
    /// <summary>
    /// The choices of a combo-box cell and the index of the chosen one.
    /// </summary>
    public class SelectorList
    {
        public SelectorList(IList<string> itemsSource, int selectedIndex)
        {
            ItemsSource = itemsSource;
            SelectedIndex = selectedIndex;
        }

        public IList<string> ItemsSource { get; }

        public int SelectedIndex { get; set; }
    }
}
