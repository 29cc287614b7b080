/*
 * Supplies the combo-box column for SelectorList properties. The grid gets a
 * DataGridCustomComboBoxColumn with the same header and binding, and a bulk edit copies only the
 * selected index into each selected row's existing SelectorList, leaving its item list unchanged.
 */
using NationalInstruments.DAQmx.SystemDesigner.Controls;
using System;
using System.Windows.Controls;

namespace NationalInstruments.DAQmx.SystemDesigner.SctWindow
{
    public class CustomComboBoxColumnStrategy : ICustomColumnStrategy
    {
        public Type DataType { get { return typeof(SelectorList); } }

        public DataGridColumn CreateColumn(DataGridBoundColumn originalColumn)
        {
            return new DataGridCustomComboBoxColumn
            {
                Header = originalColumn.Header,
                Binding = originalColumn.Binding
            };
        }

        public void CopyValue(object target, object source)
        {
            SelectorList thatValue = (SelectorList)source;
            SelectorList thisValue = (SelectorList)target;
            thisValue.SelectedIndex = thatValue.SelectedIndex;
        }
    }
}
