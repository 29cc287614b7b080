using NationalInstruments.DAQmx.SystemDesigner.Controls;
using System;
using System.Windows.Controls;

namespace NationalInstruments.DAQmx.SystemDesigner.SctWindow
{
    public class AnalogValueTextColumnStrategy : ICustomColumnStrategy
    {
        public Type DataType { get { return typeof(PhysicalValue); } }

        public DataGridColumn CreateColumn(DataGridBoundColumn originalColumn)
        {
            return new DataGridAnalogValueTextColumn
            {
                Header = originalColumn.Header,
                Binding = originalColumn.Binding,
                IsReadOnly = false
            };
        }

        public void CopyValue(object target, object source)
        {
            PhysicalValue thatValue = (PhysicalValue) source;
            PhysicalValue thisValue = (PhysicalValue) target;
            // HasValue is read before DeepCopy and written back after it, so a bulk edit changes
            // the value but never whether the target row counts as having one.
            bool hasValue = thisValue.HasValue;

            //Copy all properties except .HasValue
            thisValue.DeepCopy(thatValue);
            thisValue.HasValue = hasValue;
        }       
    }
}
