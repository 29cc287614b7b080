using NationalInstruments.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace NationalInstruments.DAQmx.SystemDesigner.SctWindow
{
    class CustomDataGrid : DataGrid
    {
        /// <summary>
        /// Keyed by the property type that each strategy handles; a later strategy for the same
        /// type replaces an earlier one.
        /// </summary>
        private readonly Dictionary<Type, ICustomColumnStrategy> customColumnStrategies;        
        private readonly List<string> columnHeaders;
        /// <summary>
        /// Row indexes to highlight; while null, no highlighting is applied.
        /// </summary>
        private SortedSet<int> _highlightIndexes;
        private bool _editCommitted;
        /// <summary>
        /// Set for a multi-row edit and null otherwise, in which case _editedItem holds the single
        /// edited item; both pass state from CellEditEnding to CurrentCellChanged.
        /// </summary>
        private BulkEditArgs _bulkEditArgs;
        private object _editedItem;
        public event EventHandler<DataGridItemChangedEventArgs> OnDataUpdate;
                
        public CustomDataGrid(params ICustomColumnStrategy[] strategies)
        {
            // Takes the style resource keyed by the DataGrid type as a dynamic reference, so the
            // grid follows that style if the resource changes.
            this.SetResourceReference(DataGrid.StyleProperty, typeof(DataGrid));

            customColumnStrategies = new Dictionary<Type, ICustomColumnStrategy>();
            foreach (var strategy in strategies)
            {
                customColumnStrategies[strategy.DataType] = strategy;
            }

            columnHeaders = new List<string>();
            AutoGeneratingColumn += AutoGeneratingColumnEventHandler;
            CellEditEnding += CellEditEndingEventHandler;
            CurrentCellChanged += CurrentCellChangedEventHandler;
            // Highlights stored before loading are applied here, once the rows have containers.
            Loaded += (sender, e) => { HighlightItems(); };
        }

        /// <summary>
        /// Headers are stored for columns generated later and applied at once to columns that
        /// already exist. Extra headers wait for later columns, while extra columns keep their own
        /// headers; null clears the list without touching existing headers.
        /// </summary>
        public void SetColumnHeaders(IList<string> newColumnHeaders)
        {
            columnHeaders.Clear();

            if(newColumnHeaders == null)
            {
                return;
            }

            for(int i = 0; i < newColumnHeaders.Count; i++)
            {
                var columnHeader = newColumnHeaders[i];
                columnHeaders.Add(columnHeader);
                if (i < Columns.Count)
                {
                    Columns[i].Header = columnHeader;
                }
            }
        }

        public void SetHighlightedItems(SortedSet<int> highlightIndexes)
        {
            // Before load the set is only stored, and the Loaded handler applies it.
            _highlightIndexes = highlightIndexes;
            if (IsLoaded)
            {
                HighlightItems();
            }
        }

        /// <summary>
        /// Removing and reinserting the item at the same index makes the grid rebuild its row with
        /// the current values. ItemsSource must be an ObservableCollection&lt;object&gt;, and an
        /// item that is not in it gives index -1, which makes RemoveAt throw.
        /// </summary>
        public void RefreshItem(object dataItem)
        {
            var observableCollection = (System.Collections.ObjectModel.ObservableCollection<object>)this.ItemsSource;
            var index = observableCollection.IndexOf(dataItem);

            observableCollection.RemoveAt(index);
            observableCollection.Insert(index, dataItem);
        }

        private void HighlightItems()
        {
            if (_highlightIndexes == null) { return; }
            // Every row is set explicitly, so a row left out of the set loses any earlier
            // highlight.
            for (var i = 0; i < Items.Count; ++i)
            {
                bool isHighlighted = _highlightIndexes.Contains(i);
                var dataGridRow = ItemContainerGenerator.ContainerFromIndex(i) as DataGridRow;
                HighlightExtension.SetIsHighlighted(dataGridRow, isHighlighted);
            }
        }

        /// <summary>
        /// Columns.Count at this point is the index the new column will take, so the n-th generated
        /// column gets the n-th header. Example: with headers A and B and three properties, the
        /// columns read A, B, then the third column's default header.
        /// </summary>
        private void AutoGeneratingColumnEventHandler(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            Type type = (e.PropertyDescriptor as System.ComponentModel.PropertyDescriptor).PropertyType;
          
            if (customColumnStrategies.ContainsKey(type))
            {
                e.Column = customColumnStrategies[type].CreateColumn((DataGridBoundColumn)e.Column);
            }

            var colIndex = Columns.Count;            
            if (colIndex < columnHeaders.Count)
            {
                e.Column.Header = columnHeaders[colIndex];                
            }
        }

        /// <summary>
        /// Copies the edited row's value for the column's property into each selected item, then
        /// notifies and refreshes each item. Columns that are not DataGridBoundColumn, or whose
        /// binding path has parameters, are skipped.
        /// </summary>
        private void ExecuteBulkEdit(DataGrid dataGrid, BulkEditArgs bulkEditArgs)
        {
            if (bulkEditArgs.Column == null)
            {
                return;
            }
            var path = ((System.Windows.Data.Binding)bulkEditArgs.Column.Binding).Path;
            if (path.PathParameters.Any())
            {
                return;
            }

            // Read once from the edited item after the commit, so every selected item gets the
            // committed value.
            var value = GetObjectProperty(bulkEditArgs.EditedItem, path);
            foreach (var item in bulkEditArgs.SelectedItems)
            {
                var itemValue = GetObjectProperty(item, path);

                var type = itemValue?.GetType();
                // Custom types are copied into the existing value object in place. Other types, and
                // properties that hold no value, are replaced through the setter, and read-only
                // properties are skipped.
                if (type != null && customColumnStrategies.ContainsKey(type))
                {
                    customColumnStrategies[type].CopyValue(itemValue, value);
                }
                else
                {
                    var property = item.GetType().GetProperty(path.Path);
                    if (property.CanWrite)
                    {
                        property.SetValue(item, value);
                    }
                }

                OnDataUpdate?.Invoke(this, new DataGridItemChangedEventArgs(dataGrid, item));

                RefreshItem(item);
            }
        }

        private object GetObjectProperty(object item, PropertyPath path)
        {
            return item.GetType().GetProperty(path.Path).GetValue(item);
        }

        /// <summary>
        /// The update of a single or bulk edit runs after the commit finishes, when the current cell
        /// moves, and not inside CellEditEnding, so it sees the committed value and a cancelled edit
        /// runs none. The flag is cleared first so it runs only once per commit.
        /// </summary>
        private void CurrentCellChangedEventHandler(object sender, EventArgs e)
        {
            if (!_editCommitted)
            {
                return;
            }

            _editCommitted = false;

            if (_bulkEditArgs != null)
            {
                ExecuteBulkEdit((DataGrid)sender, _bulkEditArgs);
            }
            else
            {
                OnDataUpdate?.Invoke(this, new DataGridItemChangedEventArgs((DataGrid)sender, _editedItem));
                RefreshItem(_editedItem);
            }
        }

        private void CellEditEndingEventHandler(object sender, DataGridCellEditEndingEventArgs e)
        {
            // Only a commit sets the flag, so after a cancelled edit the next CurrentCellChanged
            // does nothing.
            _editCommitted = e.EditAction == DataGridEditAction.Commit;

            var dataGrid = (DataGrid)sender;
            // The editing element's DataContext is the row's data item.
            var editedItem = e.EditingElement.DataContext;

            //If the selected items are less than 2, use the normal edit
            if (dataGrid.SelectedItems.Count < 2)
            {
                _bulkEditArgs = null;
                _editedItem = editedItem;
            }
            else
            {
                // ToList makes a separate list of the selected items, so the set of rows to update
                // is fixed now even if the selection changes before CurrentCellChanged runs.
                _bulkEditArgs = new BulkEditArgs
                {
                    Column = e.Column as DataGridBoundColumn,
                    EditedItem = editedItem,
                    SelectedItems = ListHelper.Clone(dataGrid.SelectedItems).Cast<object>().ToList()
                };
            }
        }    
    }
}
