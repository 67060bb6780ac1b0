// Stand-in for MoellonToolkit: written from its callers in this repository.
using System;
using System.Collections.Generic;
using System.Linq;

namespace MoellonToolkit.CommonDlgs.Impl.Components
{
    /// <summary>
    /// The model of a dynamic grid: columns, and rows holding one cell a column.
    /// </summary>
    public class DynDataGrid : IDynDataGrid
    {
        private readonly List<IGridColumn> _listColumn = new List<IGridColumn>();
        private readonly List<GridRow> _listRow = new List<GridRow>();

        public IEnumerable<IGridColumn> ListColumn { get { return _listColumn; } }
        public IEnumerable<IGridRow> ListRow { get { return _listRow; } }
        public GridCellChangedProvider GridCellChangedProvider { get; } = new GridCellChangedProvider();

        /// <summary>
        /// Sets a cell's content and tells GridCellChanged.
        /// </summary>
        public void SetCellValue(IGridRow row, IGridColumn column, string value)
        {
            IGridCell cell = row.FindCellByColumn(column);
            cell.Content = value;
            GridCellChangedProvider.GridCellChanged?.Invoke(cell);
        }

        internal void AddColumn(IGridColumn column)
        {
            _listColumn.Add(column);
            foreach (GridRow row in _listRow)
                row.ListCell.Add(new GridCell(column, row));
        }

        internal void RemoveColumn(IGridColumn column)
        {
            _listColumn.Remove(column);
            foreach (GridRow row in _listRow)
                row.ListCell.RemoveAll(c => c.Column == column);
        }

        internal void AddRow(GridRow row)
        {
            foreach (IGridColumn column in _listColumn)
                row.ListCell.Add(new GridCell(column, row));
            _listRow.Add(row);
        }

        internal void RemoveRow(IGridRow row)
        {
            _listRow.Remove(row as GridRow);
        }
    }

    /// <summary>
    /// Makes the columns and rows of a DynDataGrid.
    /// </summary>
    public class DynDataGridFactory : IDynDataGridFactory
    {
        public DynDataGridErrCode CreateColumn(IDynDataGrid dynDataGrid, GridColumnType type, string name, object colObj, out IGridColumn column)
        {
            column = null;
            if (dynDataGrid.ListColumn.Any(c => c.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase)))
                return DynDataGridErrCode.ColumnNameAlreadyUsed;
            column = new GridColumn(name, colObj);
            ((DynDataGrid)dynDataGrid).AddColumn(column);
            return DynDataGridErrCode.Ok;
        }

        public IGridRow CreateRowWithCells(IDynDataGrid dynDataGrid, object rowObj)
        {
            var row = new GridRow(rowObj);
            ((DynDataGrid)dynDataGrid).AddRow(row);
            return row;
        }
    }

    internal class GridColumn : IGridColumn
    {
        public GridColumn(string name, object obj)
        {
            Name = name;
            Object = obj;
        }

        public string Name { get; private set; }
        public object Object { get; set; }
    }

    internal class GridRow : IGridRow
    {
        public GridRow(object obj)
        {
            Object = obj;
        }

        public object Object { get; set; }
        public List<GridCell> ListCell { get; } = new List<GridCell>();

        public IGridCell FindCellByColumn(IGridColumn column)
        {
            return ListCell.FirstOrDefault(c => c.Column == column);
        }
    }

    internal class GridCell : IGridCell
    {
        public GridCell(IGridColumn column, IGridRow row)
        {
            Column = column;
            Row = row;
        }

        public IGridColumn Column { get; private set; }
        public IGridRow Row { get; private set; }
        public string Content { get; set; }
    }
}
