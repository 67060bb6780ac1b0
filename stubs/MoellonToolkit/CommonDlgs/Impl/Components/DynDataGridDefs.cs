// Stand-in for MoellonToolkit: written from its callers in this repository.
using System;
using System.Collections.Generic;

namespace MoellonToolkit.CommonDlgs.Impl.Components
{
    public enum GridColumnType { String }

    public enum DynDataGridErrCode { Ok, ColumnNameAlreadyUsed }

    /// <summary>
    /// A column of a dynamic grid; Object is the caller's own column behind it.
    /// </summary>
    public interface IGridColumn
    {
        string Name { get; }
        object Object { get; set; }
    }

    /// <summary>
    /// A row of a dynamic grid, one cell a column; Object is the caller's own row behind it.
    /// </summary>
    public interface IGridRow
    {
        object Object { get; set; }
        IGridCell FindCellByColumn(IGridColumn column);
    }

    public interface IGridCell
    {
        IGridColumn Column { get; }
        IGridRow Row { get; }
        string Content { get; set; }
    }

    public interface IGridColumnVM
    {
        IGridColumn GridColumn { get; }
    }

    public interface IGridRowVM
    {
        IGridRow GridRow { get; }
    }

    /// <summary>
    /// Tells the caller that a cell got a new content through SetCellValue.
    /// </summary>
    public class GridCellChangedProvider
    {
        public Action<IGridCell> GridCellChanged;
    }

    public interface IDynDataGrid
    {
        IEnumerable<IGridColumn> ListColumn { get; }
        IEnumerable<IGridRow> ListRow { get; }
        GridCellChangedProvider GridCellChangedProvider { get; }
        void SetCellValue(IGridRow row, IGridColumn column, string value);
    }

    public interface IDynDataGridFactory
    {
        DynDataGridErrCode CreateColumn(IDynDataGrid dynDataGrid, GridColumnType type, string name, object colObj, out IGridColumn column);
        IGridRow CreateRowWithCells(IDynDataGrid dynDataGrid, object rowObj);
    }
}
