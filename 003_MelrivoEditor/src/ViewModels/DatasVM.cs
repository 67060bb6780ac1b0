/*
 * View models for the editor's data panel. DatasVM loads every data of one application into
 * ListDataInListVM and lets the user create, rename and delete entries through dialog-driven
 * commands. Choosing an entry through SelectedDataInListVM picks a fields view model,
 * DataTableFieldsVM for tables and DataStringFieldsVM for strings, which the view binds through
 * DataBaseFieldsVM. DataInListVM is the row wrapper the list shows, and the fields view models
 * hold the Application and DataBase they edit. Each command checks names or references first, then
 * calls the editor core or repository, and updates the observable list only when that call
 * succeeds.
 */
using Melrivo.DataModel;
using Melrivo.Editor.Core;
using Melrivo.Editor.Controllers;
using Melrivo.Reposit.Contract;
using MoellonToolkit.CommonDlgs.Defs;
using MoellonToolkit.CommonDlgs.Impl.Components;
using MoellonToolkit.MVVMBase;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Melrivo.Editor.ViewModels
{
    /// <summary>
    /// Base of the fields panels. Both values are fixed at construction and may be null, as
    /// DataEmptyFieldsVM passes them.
    /// </summary>
    public class DataBaseFieldsVM: ViewModelBase
    {
        public DataBaseFieldsVM(Application application, DataBase data)
        {
            this.Application = application;
            this.Data = data;
        }

        public Application Application { get; private set; }
        public DataBase Data { get; private set; }
    }

    /// <summary>
    /// List row wrapping one DataBase. Name reads and writes the model directly, with no
    /// persistence or change notification of its own, so DatasVM saves renames and refreshes the
    /// list itself.
    /// </summary>
    public class DataInListVM:ViewModelBase
    {
        public DataInListVM(DataBase data)
        {
            this.Data = data;
        }

        public DataBase Data { get; set; }

        public string Name
        {
            get
            {
                return Data.Name;
            }
            set
            {
                Data.Name = value;
            }
        }

        public string DataType
        {
            get
            {
                // The label is computed from the wrapped data on every read through
                // DataModelHelper, so it follows the model rather than a stored field.
                return Melrivo.DataModel.DataModelHelper.GetDataType(Data).ToString();
            }
            set
            {
            }
        }
    }

    /// <summary>
    /// Placeholder with no application or data. DatasVM assigns it briefly so the view swaps its
    /// content before a table panel is shown.
    /// </summary>
    public class DataEmptyFieldsVM : DataBaseFieldsVM
    {
        public DataEmptyFieldsVM() : base(null, null) { }
    }

    public class DataStringFieldsVM : DataBaseFieldsVM
    {
        /// <summary>
        /// The constructor accepts only a DataString, so the casts in the properties below always
        /// match the stored Data.
        /// </summary>
        public DataStringFieldsVM(Application application, DataString dataString) : base(application, dataString) { }
        public DataString DataString
        {
            get
            {
                return base.Data as DataString;
            }
        }
        public string Value
        {
            get
            {
                return (base.Data as DataString).Value;
            }
            set
            {
                (base.Data as DataString).Value = value;
                // Every assignment is written to the repository at once through the binary
                // manager; there is no separate save step.
                AppCtrlLocator.AppCtrl.PrirevelReposit.BinMgr.UpdateDataValue(base.Data as DataString);
            }
        }
    }

    /// <summary>
    /// Drives the data list panel of one application: it owns the list rows, the current selection
    /// and the fields panel shown for that selection.
    /// </summary>
    public class DatasVM : ViewModelBase
    {
        private ItemScopeEdition _itemScopeEdition;
        private Application _application;
        private ICommand _createDataCmd;
        private ICommand _deleteDataCmd;
        private ICommand _editDataNameCmd;
        private DataInListVM _selectedDataInListVM;
        private DataBaseFieldsVM _dataBaseFieldsVM;

        public DatasVM(ItemScopeEdition itemScopeEdition, Application application)
        {
            // The collection must exist before Init, which fills it.
            this.ListDataInListVM = new ObservableCollectionExt<DataInListVM>();
            _itemScopeEdition = itemScopeEdition;
            _application = application;
            // With a null argument Init loads the rows but selects nothing, so DataBaseFieldsVM
            // starts out null.
            Init(null);
        }
        
        /// <summary>
        /// create a new data
        /// </summary>
        public ICommand CreateDataCmd
        {
            get
            {
                if (_createDataCmd == null)
                {
                    // Each command is created on first access and cached, so bindings always get
                    // the same instance.
                    _createDataCmd = new RelayCommand(
                        (param) => DoCreateData(),
                        (param) => CanDoCreateData()
                    );
                }
                return _createDataCmd;
            }
        }

        /// <summary>
        /// delete a data
        /// </summary>
        public ICommand DeleteDataCmd
        {
            get
            {
                if (_deleteDataCmd == null)
                {
                    _deleteDataCmd = new RelayCommand(
                        (param) => DoDeleteData(),
                        (param) => CanDoDeleteData()
                    );
                }
                return _deleteDataCmd;
            }
        }

        /// <summary>
        /// edit the name of a data
        /// </summary>
        public ICommand EditDataNameCmd
        {
            get
            {
                if (_editDataNameCmd == null)
                {
                    _editDataNameCmd = new RelayCommand(
                        (param) => DoEditDataName(),
                        (param) => CanDoEditDataName()
                    );
                }
                return _editDataNameCmd;
            }
        }

        public ObservableCollectionExt<DataInListVM> ListDataInListVM
        { get; private set; }

        public DataInListVM SelectedDataInListVM
        {
            get => _selectedDataInListVM;
            set {
                _selectedDataInListVM = value;
                RaisePropertyChanged("SelectedDataInListVM");
                // Every assignment, even of the same row, rebuilds the fields panel after the
                // change notification.
                SetSelectedDataDisplayUI(_selectedDataInListVM);
            }
        }

        /// <summary>
        /// to display the data fields
        /// </summary>
        public DataBaseFieldsVM DataBaseFieldsVM
        {
            get => _dataBaseFieldsVM;
            set {
                _dataBaseFieldsVM = value;
                RaisePropertyChanged("DataBaseFieldsVM");
            }
        }

        /////Command management////
        #region DataCmd

        private bool CanDoCreateData()
        {
            return true;
        }

        private void DoCreateData()
        {
            string dataName;
            // Cancelling ends the command silently; the prompt starts with an empty name.
            if (AppCtrlLocator.AppCtrl.CommonDlg.ShowDlgInputText("Data Name", "Input the new name:", "", out dataName) != CommonDlgResult.Ok) { return; }
            if (string.IsNullOrWhiteSpace(dataName))
            {
                AppCtrlLocator.AppCtrl.CommonDlg.ShowError("The name is wrong!");
                return;
            }
            // Names must be unique within the application, and the check runs before the type
            // dialog, so a duplicate name never reaches creation.
            if (AppCtrlLocator.AppCtrl.PrirevelReposit.EditMgr.FindDataByName(_application, dataName)!=null)
            {
                AppCtrlLocator.AppCtrl.CommonDlg.ShowError("The name is already used!");
                return;
            }

            List<DataType> listTypes = DataModelHelper.ListDataType();
            List<DlgComboChoiceItem> listChoice = new List<DlgComboChoiceItem>();
            DlgComboChoiceItem selected = null;
            // One combo entry per DataType listed by DataModelHelper, labelled with the enum name
            // and carrying the enum value as its object; nothing is preselected.
            foreach (DataType dataType in listTypes)
            {
                DlgComboChoiceItem comboItem = new DlgComboChoiceItem(dataType.ToString(), dataType);
                listChoice.Add(comboItem);
            }
            DlgComboChoiceItem dbcomboItemSelected;
            var result = AppCtrlLocator.AppCtrl.CommonDlg.ShowDlgComboChoice("Choose it", listChoice, selected, out dbcomboItemSelected);
            if (result != CommonDlgResult.Ok) { return; }

            DataBase data = null;
            // The chosen entry's object is cast back to DataType. Tables and strings are the two
            // kinds created here, each through the editor core with the application and the new
            // name.
            if ((DataType)dbcomboItemSelected.Object == DataType.DataTable)
            { data = CreateDataTable(dataName); }
            else if ((DataType)dbcomboItemSelected.Object == DataType.DataString)
            { data = CreateDataString(dataName); }
            DataInListVM dataInListVM = new DataInListVM(data);
            // The new row is appended to the end of the list; the list is not reloaded from the
            // repository.
            ListDataInListVM.Add(dataInListVM);
            SelectedDataInListVM = dataInListVM;
            //workaround, the listbox doesn't select the exact item
            this.SelectedDataInListVM = dataInListVM;
            RaisePropertyChanged("SelectedDataInListVM");
        }

        private bool CanDoDeleteData()
        {
            if (SelectedDataInListVM == null) return false;
            return true;
        }

        private void DoDeleteData()
        {
            string title = "Remove the data";
            string message = "Do you confirm the deletion of the selected data?";
            var result = AppCtrlLocator.AppCtrl.CommonDlg.ShowQuestion(WHSize.Medium, title, message);
            if (result != CommonDlgResult.Yes) { return; }

            // Deletion is refused while UI components reference the data. For example, three
            // references give the error "The data is used 3 times, it can't be deleted."
            SearchResultInUIComponents searchedResult = AppCtrlLocator.AppCtrl.EditorCore.SearchInUIComponentData(_application, this.SelectedDataInListVM.Data);
            int count = searchedResult.ListSearchResultIn.Count();
            if (count > 0)
            {
                title = "Error";
                message = $"The data is used {count} times, it can't be deleted.";
                AppCtrlLocator.AppCtrl.CommonDlg.ShowError(WHSize.Medium, title, message);
                return;
            }
            else 
            {
                // The row is removed only after the core reports success, so a failed removal
                // leaves the list matching the model.
                bool deleteOk = AppCtrlLocator.AppCtrl.EditorCore.RemoveData(_application, this.SelectedDataInListVM.Data);
                if (!deleteOk) 
                {
                    title = "Error";
                    message = $"The deletion of the data has failed!";
                    AppCtrlLocator.AppCtrl.CommonDlg.ShowError(WHSize.Medium, title, message);
                    return;
                }
                ListDataInListVM.Remove(_selectedDataInListVM);
                ListDataInListVM.RaiseCollectionChanges();
                return;
            }
        }

        private bool CanDoEditDataName()
        {
            if (SelectedDataInListVM == null) return false;
            return true;
        }

        private void DoEditDataName()
        {
            string dataName;
            if (AppCtrlLocator.AppCtrl.CommonDlg.ShowDlgInputText("Data Name", "Input the new name:", this.SelectedDataInListVM.Name, out dataName) != CommonDlgResult.Ok) { return; }
            // An unchanged name ends here without a save. The comparison is case-sensitive, so
            // "abc" to "Abc" goes on to the checks. Returning here also keeps the uniqueness
            // lookup below from running against the data's own current name.
            if (this.SelectedDataInListVM.Name.Equals(dataName)) { return; }
            if (string.IsNullOrWhiteSpace(dataName))
            {
                AppCtrlLocator.AppCtrl.CommonDlg.ShowError("The name is wrong!");
                return;
            }
            if (AppCtrlLocator.AppCtrl.PrirevelReposit.EditMgr.FindDataByName(_application, dataName) != null)
            {
                AppCtrlLocator.AppCtrl.CommonDlg.ShowError("The name is already used!");
                return;
            }

            // Renames the model object, then saves it in the store it belongs to.
            this.SelectedDataInListVM.Name = dataName;
            // Values and object structures are saved by different repository calls. Any data that
            // is not a DataValueBase is cast to DataObjectBase.
            if (this.SelectedDataInListVM.Data is DataValueBase) AppCtrlLocator.AppCtrl.PrirevelReposit.EditMgr.UpdateDataValue((DataValueBase)this.SelectedDataInListVM.Data);
            else AppCtrlLocator.AppCtrl.PrirevelReposit.EditMgr.UpdateDataObjectStruct((DataObjectBase)this.SelectedDataInListVM.Data);
            RaisePropertyChanged("SelectedDataInListVM");
            // The row's Name is read from the model on demand, so the list is told to refresh to
            // show the new name.
            ListDataInListVM.RaiseCollectionChanges();
        }

        /////Init/Set/////
        #region Init
        private void Init(DataInListVM selectedItem)
        {
            // Clears the list first so it is rebuilt from the repository. The rows are new
            // wrappers, so a previously selected row object is not among them.
            this.ListDataInListVM.Clear();

            List<DataBase> listData = AppCtrlLocator.AppCtrl.PrirevelReposit.EditMgr.GetListData(_application).ToList();
            foreach (DataBase data in listData)
            {
                DataInListVM dataInListVM = new DataInListVM(data);
                this.ListDataInListVM.Add(dataInListVM);
            }

            if (selectedItem != null)
                this.SelectedDataInListVM = selectedItem;
        }

        private void SetSelectedDataDisplayUI(DataInListVM dataInListVM)
        {
            // No selection clears the fields panel.
            if (dataInListVM == null)
            {
                this.DataBaseFieldsVM = null;
                return;
            }

            DataTable datatable = dataInListVM.Data as DataTable;
            if (datatable != null)
            {
                // The old panel is disposed before it is replaced. The empty placeholder is then
                // set and announced, so the view sees a different content before the new table
                // panel arrives.
                if (this.DataBaseFieldsVM != null) this.DataBaseFieldsVM.Dispose();
                this.DataBaseFieldsVM = null;
                //this forced control recall
                this.DataBaseFieldsVM = new DataEmptyFieldsVM();
                RaisePropertyChanged("DataBaseFieldsVM");
                this.DataBaseFieldsVM = new DataTableFieldsVM(_application, datatable);
                return;
            }
            // A string gets a new panel without disposing the previous one. Data that is neither a
            // table nor a string leaves the current panel in place.
            DataString dataString = dataInListVM.Data as DataString;
            if (dataString != null)
            {
                this.DataBaseFieldsVM = new DataStringFieldsVM(_application, dataString);
                return;
            }
        }

        #endregion Init
        #endregion DataCmd

        #region DB

        /// <summary>
        /// Both helpers return the model created by the editor core, and DoCreateData wraps it in a
        /// new row.
        /// </summary>
        private DataBase CreateDataTable(string dataName)
        {
            return AppCtrlLocator.AppCtrl.EditorCore.CreateDataTable(_application, dataName);
        }

        private DataBase CreateDataString(string dataName)
        {
            return AppCtrlLocator.AppCtrl.EditorCore.CreateDataString(_application, dataName);
        }

        #endregion DB
    }
}
