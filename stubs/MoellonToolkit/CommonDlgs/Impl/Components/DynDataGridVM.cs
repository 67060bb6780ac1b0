// Stand-in for MoellonToolkit: written from its callers in this repository.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MoellonToolkit.MVVMBase;

namespace MoellonToolkit.CommonDlgs.Impl.Components
{
    /// <summary>
    /// The view model of a dynamic grid: its columns, its rows and the selected row. A cell edited
    /// in the view goes through the grid's SetCellValue, which tells GridCellChanged.
    /// </summary>
    public class DynDataGridVM : ViewModelBase
    {
        private readonly IDynDataGridFactory _factory;
        private IGridRowVM _selectedRow;

        public DynDataGridVM(IDynDataGridFactory factory, IDynDataGrid dynDataGrid)
        {
            _factory = factory;
            DynDataGrid = dynDataGrid;
            CollColumnGrid = new ObservableCollection<IGridColumnVM>(dynDataGrid.ListColumn.Select(c => new GridColumnVM(c)));
            CollRowGrid = new ObservableCollection<IGridRowVM>(dynDataGrid.ListRow.Select(r => new GridRowVM(this, r)));
        }

        public IDynDataGrid DynDataGrid { get; private set; }
        public ObservableCollection<IGridColumnVM> CollColumnGrid { get; private set; }
        public ObservableCollection<IGridRowVM> CollRowGrid { get; private set; }

        public IGridRowVM SelectedRow
        {
            get { return _selectedRow; }
            set
            {
                _selectedRow = value;
                RaisePropertyChanged(nameof(SelectedRow));
            }
        }

        /// <summary>
        /// Shows a row that the factory has already added to the grid.
        /// </summary>
        public void AddRow(IGridRow gridRow)
        {
            CollRowGrid.Add(new GridRowVM(this, gridRow));
        }

        public void DelRow(IGridRowVM gridRowVM)
        {
            ((DynDataGrid)DynDataGrid).RemoveRow(gridRowVM.GridRow);
            CollRowGrid.Remove(gridRowVM);
            if (SelectedRow == gridRowVM)
                SelectedRow = null;
        }

        public DynDataGridErrCode CreateColumnWithCells(GridColumnType type, string name, object colObj, out IGridColumnVM gridColumnVM)
        {
            gridColumnVM = null;
            DynDataGridErrCode errCode = _factory.CreateColumn(DynDataGrid, type, name, colObj, out IGridColumn column);
            if (errCode != DynDataGridErrCode.Ok)
                return errCode;
            gridColumnVM = new GridColumnVM(column);
            CollColumnGrid.Add(gridColumnVM);
            return errCode;
        }

        public void DelColumn(IGridColumn column)
        {
            ((DynDataGrid)DynDataGrid).RemoveColumn(column);
            CollColumnGrid.Remove(CollColumnGrid.First(c => c.GridColumn == column));
        }
    }

    public class GridColumnVM : IGridColumnVM
    {
        public GridColumnVM(IGridColumn gridColumn)
        {
            GridColumn = gridColumn;
        }

        public IGridColumn GridColumn { get; private set; }
    }

    /// <summary>
    /// A row as the view shows it: its cells in the order of the grid's columns.
    /// </summary>
    public class GridRowVM : IGridRowVM
    {
        private readonly DynDataGridVM _gridVM;

        public GridRowVM(DynDataGridVM gridVM, IGridRow gridRow)
        {
            _gridVM = gridVM;
            GridRow = gridRow;
        }

        public IGridRow GridRow { get; private set; }

        public List<GridCellVM> Cells
        {
            get { return _gridVM.CollColumnGrid.Select(c => new GridCellVM(_gridVM.DynDataGrid, GridRow, c.GridColumn)).ToList(); }
        }
    }

    public class GridCellVM
    {
        private readonly IDynDataGrid _grid;
        private readonly IGridRow _row;
        private readonly IGridColumn _column;

        public GridCellVM(IDynDataGrid grid, IGridRow row, IGridColumn column)
        {
            _grid = grid;
            _row = row;
            _column = column;
        }

        public string Content
        {
            get { return _row.FindCellByColumn(_column).Content; }
            set { _grid.SetCellValue(_row, _column, value); }
        }
    }
}
