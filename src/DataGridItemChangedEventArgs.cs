/*
 * Event data naming the DataGrid and the row item involved in a change, both fixed when the args
 * are created.
 */
using System;
using System.Windows.Controls;

namespace NationalInstruments.DAQmx.SystemDesigner.SctWindow
{
    public class DataGridItemChangedEventArgs : EventArgs
    {
        public DataGridItemChangedEventArgs(DataGrid dataGrid, object dataItem)
        {
            DataGrid = dataGrid;
            DataItem = dataItem;
        }

        public DataGrid DataGrid { get; }

        public object DataItem { get; }
    }
}
