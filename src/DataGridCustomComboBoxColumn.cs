using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using NationalInstruments.DAQmx.SystemDesigner.Controls;
using System.Windows.Data;

namespace NationalInstruments.DAQmx.SystemDesigner.SctWindow
{
    public class DataGridCustomComboBoxColumn : DataGridBoundColumn
    {
        /// <summary>
        /// One ComboBox is cached per cell and reused as both the display and the editing element,
        /// so the cell never swaps controls when it enters edit mode. The entries are held weakly,
        /// so a cell that the grid discards releases its ComboBox and SelectorList.
        /// </summary>
        private readonly ConditionalWeakTable<DataGridCell, ComboBox> cellMapping;
        private readonly ConditionalWeakTable<ComboBox, SelectorList> dataMapping;

        public DataGridCustomComboBoxColumn() : base()
        {
            cellMapping = new ConditionalWeakTable<DataGridCell, ComboBox>();
            dataMapping = new ConditionalWeakTable<ComboBox, SelectorList>();
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            cellMapping.TryGetValue(cell, out var comboBox);
            return comboBox;
        }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            if(cellMapping.TryGetValue(cell, out var cachedComboBox))
            {
                return cachedComboBox;
            }

            var comboBox = new ComboBox();
            var binding = Binding as Binding;
            // The SelectorList is read by reflection through the binding path, so the binding has
            // to be a Binding with a plain property path.
            var selectorList = (SelectorList) dataItem.GetType().GetProperty(binding.Path.Path).GetValue(dataItem);
            comboBox.ItemsSource = selectorList.ItemsSource;
            comboBox.SelectedIndex = selectorList.SelectedIndex;

            comboBox.SelectionChanged += (s, e) => { SelectionChanged(cell);  };

            cellMapping.Add(cell, comboBox);
            dataMapping.Add(comboBox, selectorList);

            return comboBox;
        }

        private void SelectionChanged(DataGridCell cell)
        {
            cellMapping.TryGetValue(cell, out var comboBox);
            dataMapping.TryGetValue(comboBox, out var selectorList);
            // The cell is put into edit mode so that CommitEdit raises CellEditEnding, which
            // drives the single or bulk update.
            cell.IsEditing = true;
            selectorList.SelectedIndex = comboBox.SelectedIndex;
            this.DataGridOwner.CommitEdit();
            // Clearing the current cell raises CurrentCellChanged, which runs the pending update.
            this.DataGridOwner.CurrentCell = new DataGridCellInfo();
        }
    }
}
