// Stand-in for MoellonToolkit: written from its callers in this repository.
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace MoellonToolkit.CommonDlgs.Impl.Components
{
    /// <summary>
    /// The view of a DynDataGridVM: a data grid whose columns follow CollColumnGrid. Editing a
    /// cell writes it through the grid model, which raises GridCellChanged.
    /// </summary>
    public class DynDataGridView : UserControl
    {
        private readonly DataGrid _dataGrid = new DataGrid
        {
            AutoGenerateColumns = false,
            CanUserAddRows = false,
            CanUserDeleteRows = false,
            SelectionMode = DataGridSelectionMode.Single
        };
        private DynDataGridVM _vm;

        public DynDataGridView()
        {
            _dataGrid.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(DynDataGridVM.CollRowGrid)));
            _dataGrid.SetBinding(Selector.SelectedItemProperty, new Binding(nameof(DynDataGridVM.SelectedRow)) { Mode = BindingMode.TwoWay });
            Content = _dataGrid;
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (_vm != null)
                _vm.CollColumnGrid.CollectionChanged -= OnColumnsChanged;
            _vm = DataContext as DynDataGridVM;
            if (_vm != null)
                _vm.CollColumnGrid.CollectionChanged += OnColumnsChanged;
            BuildColumns();
        }

        private void OnColumnsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            BuildColumns();
        }

        private void BuildColumns()
        {
            _dataGrid.Columns.Clear();
            if (_vm == null)
                return;
            for (int i = 0; i < _vm.CollColumnGrid.Count; i++)
            {
                _dataGrid.Columns.Add(new DataGridTextColumn
                {
                    Header = _vm.CollColumnGrid[i].GridColumn.Name,
                    Binding = new Binding("Cells[" + i + "].Content") { Mode = BindingMode.TwoWay }
                });
            }
            _dataGrid.Items.Refresh();
        }
    }
}
