/*
 * Builds a channel configuration dialog with a group of two voltage inputs and a group of one
 * current output, marks one row as highlighted and logs each reported edit, shows the window, then
 * prints every row.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NationalInstruments.DAQmx.SystemDesigner.Controls;
using NationalInstruments.DAQmx.SystemDesigner.SctWindow;

namespace ConfigurationWindowExample
{
    /// <summary>
    /// One row of the dialog: each public property becomes a column.
    /// </summary>
    public class Channel
    {
        public string Name { get; set; }
        public PhysicalValue Range { get; set; }
        public SelectorList Coupling { get; set; }

        public override string ToString()
        {
            // Gives, for instance, "ai0: 5 V, DC" in an English culture; the coupling text is the
            // choice at SelectedIndex.
            return string.Format("{0}: {1} {2}, {3}", Name, Range.Value, Range.Units, Coupling.ItemsSource[Coupling.SelectedIndex]);
        }
    }

    public static class Program
    {
        /// <summary>
        /// The range is symmetric about zero: ao0 gets 0.02 A within -0.02 to 0.02, so it starts at
        /// its upper limit; coupling starts at index 0, DC.
        /// </summary>
        private static Channel NewChannel(string name, double value, string units, double maximum)
        {
            return new Channel
            {
                Name = name,
                Range = new PhysicalValue(value, units, -maximum, maximum),
                Coupling = new SelectorList(new[] { "DC", "AC" }, 0)
            };
        }

        /// <summary>
        /// WPF windows need a single-threaded apartment thread.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            var window = new ConfigurationWindow("Channel configuration", configuration =>
            {
                Console.WriteLine("Applying the configuration.");
                return Task.FromResult(true);
            });
            window.MessageText = "Set the range and coupling of each channel.";

            // Two groups, given in order with their titles; the three column headers line up with
            // Channel's three properties.
            window.SetDataItems<Channel>(
                new List<IList<Channel>>
                {
                    new List<Channel> { NewChannel("ai0", 5.0, "V", 10.0), NewChannel("ai1", 2.5, "V", 10.0) },
                    new List<Channel> { NewChannel("ao0", 0.02, "A", 0.02) }
                },
                new[] { "Inputs", "Outputs" },
                new[] { "Channel", "Range", "Coupling" });
            // One set per group, matched by position: index 1 is ai1 in the Inputs list, and the
            // Outputs set is empty.
            window.SetHighlightedItems(new List<SortedSet<int>> { new SortedSet<int> { 1 }, new SortedSet<int>() });

            window.DataGridItemChanged += (sender, e) => Console.WriteLine("Changed: " + e.DataItem);

            window.ShowModal(null, null, null, null);

            foreach (var group in window.GetDataItems())
            {
                foreach (var row in group)
                {
                    Console.WriteLine(row);
                }
            }
        }
    }
}
