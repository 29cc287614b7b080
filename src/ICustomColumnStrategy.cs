/*
 * Declares a contract pairing a data type with building a DataGrid column and copying values.
 */
using System;
using System.Windows.Controls;

namespace NationalInstruments.DAQmx.SystemDesigner.SctWindow
{
    public interface ICustomColumnStrategy
    {
        Type DataType { get; }
        DataGridColumn CreateColumn(DataGridBoundColumn originalColumn);
        /// <summary>
        /// Argument order is target first, then source.
        /// </summary>
        void CopyValue(object target, object source);
    }
}
