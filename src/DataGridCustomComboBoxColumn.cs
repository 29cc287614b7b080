using System.Collections.Generic;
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
        /// so the cell never swaps controls when it enters edit mode.
        /// </summary>
        private readonly IDictionary<DataGridCell, ComboBox> cellMapping;
        private readonly IDictionary<ComboBox, SelectorList> dataMapping;

        public DataGridCustomComboBoxColumn() : base()
        {
            cellMapping = new Dictionary<DataGridCell, ComboBox>();
            dataMapping = new Dictionary<ComboBox, SelectorList>();
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            return cellMapping[cell];
        }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            if(cellMapping.ContainsKey(cell))
            {
                return cellMapping[cell];
            }

            var comboBox = new ComboBox();
            var binding = Binding as Binding;
            // The SelectorList is read by reflection through the binding path, so the binding has
            // to be a Binding with a plain property path.
            var selectorList = (SelectorList) dataItem.GetType().GetProperty(binding.Path.Path).GetValue(dataItem);
            var itemSource = selectorList.ItemsSource;
            comboBox.ItemsSource = itemSource;
            comboBox.SelectedIndex = selectorList.SelectedIndex;

            comboBox.SelectionChanged += (s, e) => { SelectionChanged(cell);  };

            cellMapping[cell] = comboBox;
            dataMapping[comboBox] = selectorList;

            return comboBox;
        }

        private void SelectionChanged(DataGridCell cell)
        {
            var comboBox = cellMapping[cell];
            // The cell is put into edit mode so that CommitEdit raises CellEditEnding, which
            // drives the single or bulk update.
            cell.IsEditing = true;
            dataMapping[comboBox].SelectedIndex = comboBox.SelectedIndex;
            this.DataGridOwner.CommitEdit();
            // Clearing the current cell raises CurrentCellChanged, which runs the pending update.
            this.DataGridOwner.CurrentCell = new DataGridCellInfo();
        }
    }
}
