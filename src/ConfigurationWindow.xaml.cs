/*
 * Shows one or more editable grids of data items in a dialog: either a single grid, or one grid
 * per group inside an expander. Every grid is built by CreateDataGrid with the same column
 * strategies. Handlers added to DataGridItemChanged are stored, attached to each grid that exists
 * and to grids made by later SetDataItems calls, and detached when the grids are cleared. OK runs
 * the optional async apply callback and closes the dialog only when it reports success. Selecting
 * a row in one grid clears the selection in the others, and for grouped data the expander headers
 * show how many rows are in view.
 */
using NationalInstruments.Core;
using NationalInstruments.DAQmx.SystemDesigner.SctWindow.Resources;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace NationalInstruments.DAQmx.SystemDesigner.SctWindow
{
    public partial class ConfigurationWindow : BaseWindow
    {
        /// <summary>
        /// Optional callback run on OK; when it returns false the window stays open.
        /// </summary>
        private readonly Func<ConfigurationWindow, Task<bool>> _tryApplyConfiguration;
        /// <summary>
        /// Kept so that handlers subscribed before SetDataItems still reach grids created
        /// afterwards, and can be detached in ClearDataGrids.
        /// </summary>
        private readonly IList<EventHandler<DataGridItemChangedEventArgs>> _onDataUpdateHandlers;
        private IList<CustomDataGrid> _dataGrids;
        /// <summary>
        /// Maps each grouped grid to its expander; filled only by the grouped SetDataItems and read
        /// by UpdateExpanderVisibleRowsLabel.
        /// </summary>
        private Dictionary<DataGrid, Expander> _dataGridExpanders;
        private ICustomColumnStrategy[] _customColumnStrategies;
        private IList<string> _columnHeaders;
        /// <summary>
        /// Group titles indexed like the groups; a group past the end of this list, or a null list,
        /// gets no title.
        /// </summary>
        private IList<string> _groupHeaders;

        /// <summary>
        /// Adding a handler stores it and attaches it to every grid shown now, so subscribing
        /// before or after SetDataItems gives the same result; removing undoes both.
        /// </summary>
        public event EventHandler<DataGridItemChangedEventArgs> DataGridItemChanged
        {
            add
            {
                _onDataUpdateHandlers.Add(value);
                foreach(var dataGrid in _dataGrids)
                {
                    dataGrid.OnDataUpdate += value;
                }
            }
            remove
            {
                _onDataUpdateHandlers.Remove(value);
                foreach (var dataGrid in _dataGrids)
                {
                    dataGrid.OnDataUpdate -= value;
                }
            }
        }
        /// <summary>
        /// Gets or sets the text in the message area of the configuration window. 
        /// Returns the text in the message area.
        /// </summary>
        public string MessageText
        {
            get
            {
                return MessageTextBlock.Text;
            }
            set
            {
                MessageTextBlock.Text = value;
            }
        }

        /// <summary>
        /// False collapses the button, so it takes no layout space; the getter is true only for
        /// Visible.
        /// </summary>
        public bool ShowCancelButton
        {
            get
            {
                return CancelButton.Visibility == Visibility.Visible;
            }
            set
            {
                if(value)
                {
                    CancelButton.Visibility = Visibility.Visible;
                }
                else
                {
                    CancelButton.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// With this constructor there is no apply callback, so OK always closes the window with
        /// DialogResult true.
        /// </summary>
        public ConfigurationWindow(string windowTitle)
        {
            InitializeComponent();
            Title = windowTitle;

            _customColumnStrategies = new ICustomColumnStrategy[]{
                new AnalogValueTextColumnStrategy(),
                new CustomComboBoxColumnStrategy()
            };

            _dataGrids = new List<CustomDataGrid>();
            _onDataUpdateHandlers = new List<EventHandler<DataGridItemChangedEventArgs>>();
        }

        public ConfigurationWindow(string windowTitle, Func<ConfigurationWindow, Task<bool>> tryApplyConfiguration)
            : this(windowTitle)
        {
            _tryApplyConfiguration = tryApplyConfiguration;
        }

        /// <summary>
        /// Shows one grid with no expander and no row-count header. The items are copied into a new
        /// ObservableCollection, so adding or removing entries in dataItems later is not seen,
        /// while the item objects themselves are shared and edited in place. The previous grids are
        /// cleared and their handlers detached first.
        /// </summary>
        public void SetDataItems<T>(IList<T> dataItems, IList<string> columnHeaders = null) where T : class
        {
            var collection = new System.Collections.ObjectModel.ObservableCollection<object>(dataItems);
            _columnHeaders = columnHeaders;

            ClearDataGrids();

            var dataGrid = CreateDataGrid(collection, _columnHeaders);
            _onDataUpdateHandlers.ForEach(handler => { dataGrid.OnDataUpdate += handler; });
            DataContainer.Children.Add(dataGrid);
            _dataGrids.Add(dataGrid);
        }

        /// <summary>
        /// Builds one grid per group, each in an expander that starts open. Grid resizes and
        /// scrolling of DataScrollViewer recompute the visible-row counts in the headers.
        /// </summary>
        public void SetDataItems<T>(IList<IList<T>> dataItemGroups, IList<string> groupHeaders = null, IList<string> columnHeaders = null)
        {
            _columnHeaders = columnHeaders;
            _groupHeaders = groupHeaders;

            ClearDataGrids();

            _dataGridExpanders = new Dictionary<DataGrid, Expander>();
            DataScrollViewer.ScrollChanged += DataScrollViewer_ScrollChanged;
            for (var i = 0; i != dataItemGroups.Count; ++i)
            {
                // Cast<object> lets a group of any T fill an ObservableCollection<object>, the
                // type that CustomDataGrid.RefreshItem casts ItemsSource to.
                var collection = new System.Collections.ObjectModel.ObservableCollection<object>(dataItemGroups[i].Cast<object>());
                var dataGrid = CreateDataGrid(collection, _columnHeaders);
                dataGrid.SizeChanged += DataGrid_SizeChanged;
                _onDataUpdateHandlers.ForEach(handler => { dataGrid.OnDataUpdate += handler; });

                var expander = new Expander
                {
                    Header = _groupHeaders != null && i < _groupHeaders.Count ? _groupHeaders[i] : string.Empty,
                    Content = dataGrid,
                    IsExpanded = true
                };

                DataContainer.Children.Add(expander);
                _dataGrids.Add(dataGrid);
                _dataGridExpanders[dataGrid] = expander;
            }
        }

        /// <summary>
        /// Outside test mode ShowDialog blocks until the window closes, and closeHandler, if given,
        /// is then called with userState; host is not used on this path.
        /// </summary>
        public override void ShowModal(DependencyObject reference, DialogCloseHandler closeHandler, object userState, Composition.ICompositionHost host)
        {
            //If we are in a test, do not show modal because there is no way for the test to close the dialog in a test mode
            if (ShowModalTestMode)
            {
                base.ShowModal(reference, closeHandler, userState);
            }
            else
            {
                ShowDialog();
                closeHandler?.Invoke(userState);
            }
        }

        public void SetHighlightedItems(SortedSet<int> highlightIndexes)
        {
            // Targets only the first grid, as made by the single-grid SetDataItems; First throws
            // when no grid has been created.
            _dataGrids.First().SetHighlightedItems(highlightIndexes);
        }

        public void SetHighlightedItems(IList<SortedSet<int>> highlightIndexes)
        {
            for (int i = 0; i < _dataGrids.Count; i++)
            {
                // The set at index i is applied to grid i, in group order.
                _dataGrids[i].SetHighlightedItems(highlightIndexes[i]);
            }
        }

        public IEnumerable<IEnumerable<object>> GetDataItems()
        {
            // The Select is lazy, so enumerating the result reads each grid's items at that
            // moment, in row order.
            return _dataGrids.Select(dataGrid => dataGrid.Items.Cast<object>());
        }

        private void OnClickOk(object sender, RoutedEventArgs e)
        {
            // The click handler returns void, so it starts the async apply without waiting for it
            // to finish.
            OnClickOkAsync(sender, e).IgnoreAwait();
        }

        private async Task OnClickOkAsync(object sender, RoutedEventArgs e)
        {
            bool success = true;
            // success stays true when there are no grids or no callback, so OK then just closes;
            // setting DialogResult closes a window opened with ShowDialog.
            if (_dataGrids.Any() && _tryApplyConfiguration != null)
            {
                success = await _tryApplyConfiguration(this);
            }
            if (success)
            {
                this.DialogResult = true;
            }
        }

        private CustomDataGrid CreateDataGrid(System.Collections.ObjectModel.ObservableCollection<object> itemsSource, IList<string> columnHeaders = null)
        {
            // Each grid gets the shared column strategies, headers matched by index, this window's
            // text styles, wheel forwarding and selection clearing across grids.
            var dataGrid = new CustomDataGrid(_customColumnStrategies);
            dataGrid.SetColumnHeaders(columnHeaders);
            dataGrid.AutoGeneratingColumn += DataGrid_AutoGeneratingColumn;
            dataGrid.PreviewMouseWheel += DataGrid_PreviewMouseWheel;
            dataGrid.SelectedCellsChanged += DataGrid_SelectedCellsChanged;
            dataGrid.ItemsSource = itemsSource;
            return dataGrid;
        }

        private void ClearDataGrids()
        {
            // Handlers are detached before the grids are dropped, so removed grids no longer raise
            // DataGridItemChanged; the handler list itself is kept for the next grids.
            _dataGrids.ForEach(dataGrid => { _onDataUpdateHandlers.ForEach(handler => { dataGrid.OnDataUpdate -= handler; }); });
            _dataGrids.Clear();
            DataContainer.Children.Clear();
        }

        private void DataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            var dataGrid = (DataGrid)sender;
            // Only a grid that now has a selected row clears the other grids' selections, which
            // keeps at most one grid with a selected row.
            if (dataGrid.SelectedIndex < 0)
                return;

            var otherDataGrids = _dataGrids.Except(new DataGrid[] { dataGrid });
            foreach (var otherDataGrid in otherDataGrids)
            {
                otherDataGrid.SelectedIndex = -1;
            }
        }

        private void DataGrid_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            DataGridTextColumn column = e.Column as DataGridTextColumn;
            if (column != null)
            {
                Style elementStyle = FindResource(typeof(TextBlock)) as Style;
                column.ElementStyle = elementStyle;

                Style editingStyle = FindResource(typeof(TextBox)) as Style;
                column.EditingElementStyle = editingStyle;
            }
        }

        private void DataGrid_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The grid would take wheel events for itself; instead the event is marked handled and
            // a new bubbling MouseWheel is raised from the grid's parent upward, so the wheel
            // scrolls the enclosing scroll viewer.
            if (!e.Handled)
            {
                e.Handled = true;
                var eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
                eventArg.RoutedEvent = UIElement.MouseWheelEvent;
                eventArg.Source = sender;
                var parent = ((Control)sender).Parent as UIElement;
                parent.RaiseEvent(eventArg);
            }
        }

        private void DataGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Resizes and scrolling both change which rows are in view, so both recompute the
            // headers.
            UpdateExpanderVisibleRowsLabel();
        }

        private void DataScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            UpdateExpanderVisibleRowsLabel();
        }

        private void ConfigurationWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Leaves the data area collapsed when no grid was set before the window loaded.
            DataScrollViewer.Visibility = _dataGrids.Any() ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// For each grid, counts rows whose top edge, in window coordinates, is above the bottom of
        /// DataScrollViewer; a collapsed expander counts zero. Rows scrolled past the top still
        /// count, since only the bottom limit is checked. Example: viewer top at y=100 with desired
        /// height 300 gives a limit of 400, so a row at y=380 counts and one at y=410 does not.
        /// </summary>
        private void UpdateExpanderVisibleRowsLabel()
        {
            var dataViewRelativeLocation = DataScrollViewer.TranslatePoint(new Point(0.0, 0.0), this);

            for (int i = 0; i != _dataGrids.Count; ++i)
            {
                var dataGrid = _dataGrids[i];
                var expander = _dataGridExpanders[dataGrid];
                int totalRows = dataGrid.Items.Count;

                int visibleRows = 0;
                if (expander.IsExpanded)
                {
                    for (int j = 0; j != totalRows; ++j)
                    {
                        var row = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromIndex(j);
                        if (row.TranslatePoint(new Point(0.0, 0.0), this).Y < dataViewRelativeLocation.Y + DataScrollViewer.DesiredSize.Height)
                        {
                            ++visibleRows;
                        }
                    }
                }

                // Formatted with invariant culture and placed after the group title when one
                // exists, replacing the header set in SetDataItems.
                var expanderHeader = string.Format(CultureInfo.InvariantCulture, LocalizedStrings.VisibleRowCountLabel, visibleRows, totalRows);

                //Update the expander header
                if (_groupHeaders != null && i < _groupHeaders.Count)
                {
                    expander.Header = _groupHeaders[i] + " " + expanderHeader;
                }
                else
                {
                    expander.Header = expanderHeader;
                }
            }
        }
    }
}
