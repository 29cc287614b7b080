/*
 * Carries a grid column, a list of selected items and one edited item together as a single
 * settable argument object.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace NationalInstruments.DAQmx.SystemDesigner.SctWindow
{
    class BulkEditArgs
    {
        public DataGridBoundColumn Column { get; set; }
        public IList<object> SelectedItems { get; set; }
        public object EditedItem { get; set; }
    }
}
