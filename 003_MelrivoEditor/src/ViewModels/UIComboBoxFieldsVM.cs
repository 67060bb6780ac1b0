using Melrivo.DataModel;
using Melrivo.Editor.Controllers;
using Melrivo.Editor.Core;
using Melrivo.Reposit.Contract;
using MoellonToolkit.CommonDlgs.Defs;
using MoellonToolkit.MVVMBase;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Melrivo.Editor.ViewModels
{
    /// <summary>
    /// Edits which data table feeds a combo box and which of its columns is displayed.
    /// </summary>
    public class UIComboBoxFieldsVM : UIComponentFieldsBaseVM
    {
        #region Members of the class
        Application _application;
        Step _step;

        DataTableInListVM _selectedDataTableInListVM;
        DataTableColumnInListVM _selectedDataTableColumnInListVM;
        #endregion

        #region Constructors of the class
        public UIComboBoxFieldsVM(Application application, Step step, UIComboBox uiComboBox)
        {
            _application = application;
            _step = step;
            this.UIComboBox = uiComboBox;

            ListDataTableInListVM = new ObservableCollection<DataTableInListVM>();
            ListDataTableColumnInListVM = new ObservableCollection<DataTableColumnInListVM>();

            Init();
        }
        #endregion

        #region Properties of the class
        public UIComboBox UIComboBox
        {
            get;
            set;
        }


        //
        // List of data tables
        public ObservableCollection<DataTableInListVM> ListDataTableInListVM
        {
            get;
            private set;
        }

        /// <summary>
        /// Choosing a table sets it on the combo box, saves the step as choosing a column does, and
        /// loads the table's columns; the column to display is chosen next.
        /// </summary>
        public DataTableInListVM SelectedDataTableInListVM
        {
            get { return _selectedDataTableInListVM; }
            set
            {
                _selectedDataTableInListVM = value;
                this.UIComboBox.DataTableId = value.DataTable.Id;
                this.UIComboBox.DisplayedColumnId = null;
                AppCtrlLocator.AppCtrl.PrirevelReposit.BinMgr.UpdateStep(_step);
                _selectedDataTableColumnInListVM = null;
                LoadListDataTableColumn();
                RaisePropertyChanged(nameof(SelectedDataTableColumnInListVM));
            }
        }

        //
        // List of data table column
        public ObservableCollection<DataTableColumnInListVM> ListDataTableColumnInListVM
        {
            get;
            private set;
        }

        public DataTableColumnInListVM SelectedDataTableColumnInListVM
        {
            get { return _selectedDataTableColumnInListVM; }
            set
            {
                // Saves before the field is set; a null value, sent while the column list is
                // refilled for another table, saves nothing.
                if (value != null) ChangeSelectedDataTableColumn(value);
                _selectedDataTableColumnInListVM = value;
            }
        }

        #endregion

        #region Methods of the class
        void Init()
        {
            //
            // Init list of DataTable
            foreach (var dataTable in AppCtrlLocator.AppCtrl.EditorCore.PrirevelReposit.BinMgr.GetListDataTable(_application))
            {
                DataTableInListVM dataTableInListVM = new DataTableInListVM(dataTable);
                ListDataTableInListVM.Add(dataTableInListVM);
            }

            // With no table id both the table selection and the column list stay empty.
            // The fields are assigned directly so loading the selection does not write the step
            // back.
            if (UIComboBox.DataTableId == null)
            {
                this._selectedDataTableInListVM = null;
            }
            else
            {
                // If the stored table id is not among the application's tables, this is null and
                // the column list stays empty.
                this._selectedDataTableInListVM = ListDataTableInListVM.Where(vm => vm.DataTable.Id.Equals(UIComboBox.DataTableId)).FirstOrDefault();
                if (this._selectedDataTableInListVM != null)
                    LoadListDataTableColumn();
            }

        }

        void LoadListDataTableColumn()
        {
            ListDataTableColumnInListVM.Clear();
            //
            // Init list of colmumn in DataTable
            foreach (var colDataTable in this.SelectedDataTableInListVM.DataTable.ListColumn)
            {
                DataTableColumnInListVM colDataTableColInListVM = new DataTableColumnInListVM(colDataTable as DataTableColumnString);
                ListDataTableColumnInListVM.Add(colDataTableColInListVM);

                // Assigns the field directly so loading the selection does not write the step
                // back; a table just chosen has no displayed column yet.
                if (string.Equals(this.UIComboBox.DisplayedColumnId, colDataTableColInListVM.DataTableColumn.Id, StringComparison.InvariantCultureIgnoreCase))
                    this._selectedDataTableColumnInListVM = colDataTableColInListVM;
            }
        }

        void ChangeSelectedDataTableColumn(DataTableColumnInListVM newColToDisplayVM)
        {
            this.UIComboBox.DisplayedColumnId = newColToDisplayVM.DataTableColumn.Id;
            AppCtrlLocator.AppCtrl.PrirevelReposit.BinMgr.UpdateStep(_step);
        }
        #endregion
    }
}
