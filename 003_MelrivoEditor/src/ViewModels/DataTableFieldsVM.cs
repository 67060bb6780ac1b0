/*
 * Shows a data table in an editable dynamic grid and keeps the stored table in step with it. The
 * constructor builds a grid model from the table's columns and stored rows. It hooks
 * GridCellChanged so cell edits are written back to the row in the repository, and wraps the model
 * in DynDataGridVM for the view. The four commands add or delete rows and columns, first through
 * the editor core and then in the grid. After a column change the grid rows' Object references are
 * reloaded, because the cell-change path saves whatever row each grid row holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using MoellonToolkit.MVVMBase;
using NLog;
using MoellonToolkit.CommonDlgs.Defs;

using Melrivo.DataModel;
using Melrivo.Editor.Core;
using Melrivo.Editor.Controllers;
using Melrivo.Core.Common;
using Melrivo.Reposit.Contract;
using MoellonToolkit.CommonDlgs.Impl.Components;



namespace Melrivo.Editor.ViewModels
{
   public class DataTableFieldsVM: DataBaseFieldsVM
   {
      private BuilderHelper               _builderHelper;
      private DataTable                   _dataTable;
      private IDynDataGridFactory         _factory;
      private IDynDataGrid                _dynDataGrid;

      private ICommand                    _addColCmd;
      private ICommand                    _delColCmd;
      private ICommand                    _addRowCmd;
      private ICommand                    _delRowCmd;

      /// <summary>
      /// The order matters here: the model is filled from the table, then the edit callback is
      /// attached, and only then is the model handed to the grid view model. Init then announces
      /// DynDataGridVM to bindings.
      /// </summary>
      public DataTableFieldsVM(Application application, DataTable dataTable):base(application, dataTable)
      {
         _builderHelper                   = new BuilderHelper(AppCtrlLocator.AppCtrl.PrirevelReposit);
         _dataTable                       = dataTable;
         _factory                         = new DynDataGridFactory();
         _dynDataGrid                     = InitFillDynDataGridModel();

         _dynDataGrid.GridCellChangedProvider.GridCellChanged  = GridCellChanged;

         DynDataGridVM                    = new DynDataGridVM(_factory, _dynDataGrid);
         Init();
      }




      public DataTable                       DataTable               { get { return Data as DataTable; } }
      public DynDataGridVM                   DynDataGridVM           { get; private set;  }

      /// <summary>
      /// Each command is created on first read and reused afterwards; its CanX method decides
      /// whether the view enables it.
      /// </summary>
      public ICommand                        AddRowCmd
      {
         get { return _addRowCmd ?? ( _addRowCmd = new RelayCommand(param => AddRow(), param => CanAddRow())); }
      }


      public ICommand                        DelRowCmd
      {
         get { return _delRowCmd ?? (_delRowCmd = new RelayCommand(param => DelRow(), param => CanDelRow())); }
      }


      public ICommand                        AddColCmd
      {
         get { return _addColCmd ?? (_addColCmd = new RelayCommand(param => AddCol(), param => CanAddCol())); }
      }


      public ICommand                        DelColCmd
      {
         get { return _delColCmd ?? (_delColCmd = new RelayCommand(param => DelCol(), param => CanDelCol())); }
      }

      #region Command handlers
      /// <summary>
      /// A row needs at least one column, so adding a row is disabled while the grid has none.
      /// </summary>
      private bool CanAddRow()
      {
         if(DynDataGridVM.CollColumnGrid.Count == 0)
         {
            return false;
         }
         return true;
      }


      /// <summary>
      /// The row is created in the store first. A grid row is then built around it, so the grid
      /// row's Object is that stored row, which GridCellChanged later updates.
      /// </summary>
      private void AddRow()
      {
         DataTableRow            dtRow;
         IGridRow                gridRow;

         dtRow                            = AppCtrlLocator.AppCtrl.EditorCore.CreateDataTableRow(Application, _dataTable);
         gridRow                          = _factory.CreateRowWithCells(DynDataGridVM.DynDataGrid, dtRow);
         DynDataGridVM.AddRow(gridRow);
      }


      private bool CanDelRow()
      {
         if (DynDataGridVM.SelectedRow == null)
         {
            return false;
         }
         return true;
      }


      /// <summary>
      /// Asks for confirmation, then removes the stored row through the editor core and after that
      /// the grid row. The stored row is read from SelectedRow before the grid row is removed.
      /// </summary>
      private void DelRow()
      {
         CommonDlgResult                  res;
         DataTableRow                     dtRow;

         res                              = AppCtrlLocator.AppCtrl.CommonDlg.ShowQuestion("delete row", "Do you confirm the deletion of the selected row?");
         if (res != CommonDlgResult.Yes)
         {
            return;
         }

         dtRow                            = DynDataGridVM.SelectedRow.GridRow.Object as DataTableRow;
         AppCtrlLocator.AppCtrl.EditorCore.DeleteDataTableRow(_dataTable, dtRow);
         DynDataGridVM.DelRow(DynDataGridVM.SelectedRow);
      }


      private bool CanAddCol()
      {
         return true;
      }


      private void AddCol()
      {
         CommonDlgResult                     res;
         string                              newColName;
         DataTableColumnBase                 dtCol;
         IGridColumnVM                       gridColVM;

      
         res                              = AppCtrlLocator.AppCtrl.CommonDlg.ShowDlgInputText("Input", "Column name:", "col", out newColName);
         if(res != CommonDlgResult.OK)
         {
            return;
         }

         // Cancel and an empty or blank name both abort.
         if(string.IsNullOrWhiteSpace(newColName))
         {
            return;
         }
         newColName                       = newColName.Trim();


         // Duplicate names are refused case-insensitively after trimming: input " price " becomes
         // "price" and is rejected when a column "Price" exists. Cell values are later matched to
         // grid columns by name, so names have to stay distinct.
         if(DynDataGridVM.DynDataGrid.ListColumn.Where(c => c.Name.Equals(newColName, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault() != null)
         {
            AppCtrlLocator.AppCtrl.CommonDlg.ShowError("The name is already used by a column.");
            return;
         }

         // The column is stored first, then a matching string column is created in the grid from
         // it.
         dtCol                            = AppCtrlLocator.AppCtrl.EditorCore.CreateDataTableColumn(Application, _dataTable, newColName);
         DynDataGridVM.CreateColumnWithCells(GridColumnType.String, newColName, dtCol, out gridColVM);


         ReloadGridRowsObject();
      }


      /// <summary>
      /// Deleting needs at least one grid column to choose from.
      /// </summary>
      private bool CanDelCol()
      {
         if(DynDataGridVM.DynDataGrid.ListColumn.Count() == 0)
         {
            return false;
         }
         return true;
      }
      
      
      /// <summary>
      /// The user picks the column from a list. The stored column is removed through the editor
      /// core before the grid column is dropped.
      /// </summary>
      private void DelCol()
      {
         IGridColumn                         columnToRemove;
         DataTableColumnBase                 dtCol;
         
         if(AskUserSelectColumnToDelete(out columnToRemove) == false)
         {
            return;
         }

         dtCol                            = columnToRemove.Object as DataTableColumnBase;
         AppCtrlLocator.AppCtrl.EditorCore.DeleteDataTableColumn(Application, _dataTable, dtCol);

         DynDataGridVM.DelColumn(columnToRemove);

         // With no column left the table's rows are deleted too, so the grid drops its rows.
         if(_dataTable.ListColumn.Count() == 0)
         {
            // Loops over a ToList copy because DelRow changes CollRowGrid while the loop runs.
            foreach(IGridRowVM rowVM in DynDataGridVM.CollRowGrid.ToList())
               DynDataGridVM.DelRow(rowVM);
            return;
         }
         ReloadGridRowsObject();
      }


      /// <summary>
      /// Adding or deleting a column changes the stored rows, so each grid row's Object is reloaded
      /// from the repository; otherwise later cell edits would save the stale rows.
      /// </summary>
      private void ReloadGridRowsObject()
      {
         foreach(IGridRow row in DynDataGridVM.DynDataGrid.ListRow)
         {
            DataTableRow              dtRow;
         
            dtRow                      = row.Object as DataTableRow;
            dtRow                      = AppCtrlLocator.AppCtrl.PrirevelReposit.BinMgr.FindDataTableRowById(Application, _dataTable.Id, dtRow.Id);
            row.Object                 = dtRow;
         }
      }

      #endregion




      private void Init()
      {
         RaisePropertyChanged("DynDataGridVM");
      }




      /// <summary>
      /// Builds the grid model from the table alone: columns first, in the table's order, then one
      /// grid row per stored row id.
      /// </summary>
      private DynDataGrid InitFillDynDataGridModel()
      {
         DynDataGrid             dynDataGrid;
      
         dynDataGrid             = new DynDataGrid();

         foreach (DataTableColumnBase col in DataTable.ListColumn)
         {
            CreateColumnModel(dynDataGrid, col);
         }


         CreateRowsModel(dynDataGrid);

         return dynDataGrid;
      }




      /// <summary>
      /// Only string columns get a grid column, with the stored column passed as its object.
      /// Columns of other kinds are left out of the grid.
      /// </summary>
      private void CreateColumnModel(DynDataGrid dynDataGrid, DataTableColumnBase col)
      {
         DataTableColumnString      colStr;
         IGridColumn                gridCol;
         
         colStr = col as DataTableColumnString;
         if (colStr != null)
         {
            _factory.CreateColumn(dynDataGrid, GridColumnType.String, colStr.Name, colStr, out gridCol);
         }
      }




      /// <summary>
      /// Each row is read from the repository by table Id and row Id, in ListRowId order. It is
      /// then wrapped in a grid row and given its values.
      /// </summary>
      private void CreateRowsModel(DynDataGrid dynDataGrid)
      {
         DataTableRow                     dtRow;
         IGridRow                         gridRow;

         foreach (string dtRowId in DataTable.ListRowId)
         {
            dtRow = AppCtrlLocator.AppCtrl.PrirevelReposit.BinMgr.FindDataTableRowById(Application, DataTable.Id, dtRowId);

            gridRow = _factory.CreateRowWithCells(dynDataGrid, dtRow);
            CopyCellContentToDataGrid(dynDataGrid, DataTable, dtRow, gridRow);
         }
      }




      /// <summary>
      /// A stored cell refers to its column by Id. The table column with that Id supplies the name,
      /// and the grid column with exactly that name is the target, so stored and grid columns are
      /// linked by name.
      /// </summary>
      private void CopyCellContentToDataGrid(DynDataGrid dynDataGrid, DataTable dataTable, DataTableRow dtRow, IGridRow gridRow)
      {
         foreach (DataTableCellBase dtCell in dtRow.ListDataCell)
         {
            {
               DataTableColumnBase                 column;
               IGridColumn                         col;

               column                           = dataTable.ListColumn.Where(c => c.Id.Equals(dtCell.ColumnId)).FirstOrDefault();
               col                              = dynDataGrid.ListColumn.Where(c => c.Name.Equals(column.Name)).FirstOrDefault();
               IGridCell                        cell;
               cell                             = gridRow.FindCellByColumn(col);
               CopyCellContentToDataGridCell(dynDataGrid, dtRow, dtCell, gridRow, col);
            }
         }
      }




      /// <summary>
      /// Only string cells carry a value into the grid; cells of other kinds leave the grid cell as
      /// the factory made it.
      /// </summary>
      private void CopyCellContentToDataGridCell(DynDataGrid dynDataGrid, DataTableRow dtRow, DataTableCellBase dtCell, IGridRow gridRow, IGridColumn gridCol)
      {
         DataTableCellString      cellStr;

         cellStr = dtCell as DataTableCellString;
         if (cellStr != null)
         {
            dynDataGrid.SetCellValue(gridRow, gridCol, cellStr.Value);
         }
      }




      /// <summary>
      /// Set as the grid model's cell-changed callback. The cell's column and row Objects give the
      /// stored column and row; the content is written into the row, and the row is saved at once
      /// through BinMgr.
      /// </summary>
      private void GridCellChanged(IGridCell gridCell)
      {
         DataTableColumnBase        dtColumnBase;
         DataTableRow               dtRow;

         dtColumnBase               = gridCell.Column.Object as DataTableColumnBase;
         dtRow                      = gridCell.Row.Object as DataTableRow;

         _builderHelper.SetDataTableRowValue(_dataTable, dtRow, dtColumnBase, gridCell.Content);
         AppCtrlLocator.AppCtrl.PrirevelReposit.BinMgr.UpdateDataTableRow(dtRow);
      }




      /// <summary>
      /// Offers every grid column by name in a combo dialog, with each item carrying the column
      /// itself. Returns false, leaving columnToRemove null, unless the user confirms with OK.
      /// </summary>
      private bool AskUserSelectColumnToDelete(out IGridColumn columnToRemove)
      {
         List<DlgComboChoiceItem>      listChoice;
         DlgComboChoiceItem            choice;
         
         columnToRemove = null;
         listChoice                    = new List<DlgComboChoiceItem>();
         foreach (IGridColumn col in _dynDataGrid.ListColumn)
         {
            DlgComboChoiceItem           item;
            
            item                      = new DlgComboChoiceItem(col.Name, col);
            listChoice.Add(item);
         }

         if(AppCtrlLocator.AppCtrl.CommonDlg.ShowDlgComboChoice("Select the column to delete", listChoice, null, out choice) != CommonDlgResult.OK)
         {
            return false;
         }
         
         columnToRemove          = choice.Object as IGridColumn;
         return true;
      }

   }
}
