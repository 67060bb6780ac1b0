/*
 * Backs the application detail view. It lists the screens of one application revision in their
 * stored order. It offers commands to create, open, delete and reorder screens, rename the
 * application, test-run the revision and go back. Each command that changes screens first asks the
 * editor core to change the model, and only then changes ListScreenInListVM, so the rows follow
 * the revision. The constructor also builds child view models for data, consistency and
 * translations over the same application. The selected row decides which screen commands are
 * enabled, and Init selects the first row when it fills the list.
 */
using Melrivo.DataModel;
using static Melrivo.DataModel.DataModelDef;
using Melrivo.DataModel.Edit;
using Melrivo.Editor.Controllers;
using Melrivo.Editor.Core;
using Melrivo.Reposit.Contract;
using NLog;
using MoellonToolkit.CommonDlgs.Defs;
using MoellonToolkit.CommonDlgs.Impl.Components;
using MoellonToolkit.MVVMBase;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

namespace Melrivo.Editor.ViewModels
{
    public class ApplicationDetailVM : ContentBaseVM
    {
        #region Members of the class
        /// <summary>
        /// Taken from the application controller in the constructor and used for screen moves and
        /// screen lookups in Init, while the create and delete commands reach the editor core
        /// through AppCtrlLocator directly.
        /// </summary>
        PrirevelEditorCore _prirevelEditorCore;

        /// <summary>
        /// Edit-side counterparts of the application and revision, passed on to the screen detail
        /// view and, for the application, to the I18n view model.
        /// </summary>
        EditApplication _editApplication;
        EditApplicationRev _editApplicationRev;

        /// <summary>
        /// The application and revision being shown; the revision's ListScreenInAppRev feeds Init
        /// and is what the core calls for create, delete and move change.
        /// </summary>
        Application _application;
        ApplicationRev _applicationRev;

        /// <summary>
        /// Command fields start null and are filled by their properties on first access.
        /// </summary>
        ICommand _returnCmd;
        private ICommand _testRunApplicationRevCmd;

        ICommand _createScreenCmd;
        ICommand _editScreenCmd;
        ICommand _deleteScreenCmd;
        ICommand _moveUpScreenCmd;
        ICommand _moveDownScreenCmd;

        ICommand _editApplicationNameCmd;

        /// <summary>
        /// Must be set by whoever creates this view model before Return is used, because
        /// DoActionReturnBackToStartView invokes it without a null check.
        /// </summary>
        public Action ActionReturnBackToStartView;
        #endregion

        #region Constructors of the class
        public ApplicationDetailVM(EditApplication editApplication, EditApplicationRev editApplicationRev, Application application, ApplicationRev applicationRev)
        {
            // Created before anything else because Init, called at the end of the constructor,
            // clears and fills this collection.
            ListScreenInListVM = new ObservableCollectionExt<ScreenInListVM>();

            _prirevelEditorCore = AppCtrlLocator.AppCtrl.EditorCore;

            _editApplication = editApplication;
            _editApplicationRev = editApplicationRev;
            _application = application;
            _applicationRev = applicationRev;

            // The three child view models are built over the same application object that this
            // view model edits.
            DatasVM = new DatasVM(ItemScopeEdition.Application, _application);
            AppDetail_ConsistencyVM = new AppDetail_ConsistencyVM(_application, _applicationRev);
            AppDetail_I18nVM = new AppDetail_I18nVM(_prirevelEditorCore, _editApplication, _application);

            // Gives the application controller the I18n view model's handler for text code list
            // changes.
            AppCtrlLocator.AppCtrl.EventListTextCodeChanged = AppDetail_I18nVM.EventListTextCodeChanged;

            // Runs last, once the screen list and the child view models exist.
            Init();
        }

        #endregion

        #region Properties of the class
        //
        // Commands
        public ICommand ReturnCmd
        {
            get
            {
                // Built on first access and reused afterwards; each command pairs a Do method with
                // its CanDo predicate, and the other command properties follow the same pattern.
                if (_returnCmd == null)
                {
                    _returnCmd = new RelayCommand(
                        param => this.DoReturn(),
                        param => this.CanDoReturn()
                        );
                }
                return _returnCmd;
            }
        }

        public ICommand TestRunApplicationRevCmd
        {
            get
            {
                if (_testRunApplicationRevCmd == null)
                {
                    _testRunApplicationRevCmd = new RelayCommand(
                        param => this.DoTestRunApplicationRev(),
                        param => this.CanDoTestRunApplicationRev()
                        );
                }
                return _testRunApplicationRevCmd;
            }
        }

        public ICommand CreateScreenCmd
        {
            get
            {
                if (_createScreenCmd == null)
                {
                    _createScreenCmd = new RelayCommand(
                        param => this.DoCreateScreen(),
                        param => this.CanDoCreateScreen()
                        );
                }
                return _createScreenCmd;
            }
        }

        public ICommand EditScreenCmd
        {
            get
            {
                if (_editScreenCmd == null)
                {
                    _editScreenCmd = new RelayCommand(
                        param => this.DoEditScreen(),
                        param => this.CanDoEditScreen()
                        );
                }
                return _editScreenCmd;
            }
        }

        public ICommand DeleteScreenCmd
        {
            get
            {
                if (_deleteScreenCmd == null)
                {
                    _deleteScreenCmd = new RelayCommand(
                        param => this.DoDeleteScreen(),
                        param => this.CanDoDeleteScreen()
                        );
                }
                return _deleteScreenCmd;
            }
        }

        public ICommand MoveUpScreenCmd
        {
            get
            {
                if (_moveUpScreenCmd == null)
                {
                    _moveUpScreenCmd = new RelayCommand(
                        param => this.DoMoveUpScreen(),
                        param => this.CanDoMoveUpScreen()
                        );
                }
                return _moveUpScreenCmd;
            }
        }

        public ICommand MoveDownScreenCmd
        {
            get
            {
                if (_moveDownScreenCmd == null)
                {
                    _moveDownScreenCmd = new RelayCommand(
                        param => this.DoMoveDownScreen(),
                        param => this.CanDoMoveDownScreen()
                        );
                }
                return _moveDownScreenCmd;
            }
        }

        public ICommand EditApplicationNameCmd
        {
            get
            {
                if (_editApplicationNameCmd == null)
                {
                    _editApplicationNameCmd = new RelayCommand(
                        param => this.DoEditApplicationName(),
                        param => this.CanDoEditApplicationName()
                        );
                }
                return _editApplicationNameCmd;
            }
        }

        public DatasVM DatasVM
        {
            get;
            set;
        }

        public AppDetail_ConsistencyVM AppDetail_ConsistencyVM
        {
            get;
            set;
        }

        public AppDetail_I18nVM AppDetail_I18nVM
        {
            get;
            set;
        }

        /// <summary>
        /// The setter writes only the in-memory name, with no save and no change notice;
        /// DoEditApplicationName does both itself.
        /// </summary>
        public string ApplicationName
        {
            get{ return _application.Name; }
            set
            {
                _application.Name = value;
            }
        }

        //
        // List of screen datas
        public ObservableCollectionExt<ScreenInListVM> ListScreenInListVM
        {
            get;
            private set;
        }

        /// <summary>
        /// Stays null until Init selects the first row, and stays null for a revision with no
        /// screens, which keeps edit, delete and move disabled.
        /// </summary>
        ScreenInListVM _selectedScreenInListVM = null;

        public ScreenInListVM SelectedScreenInListVM
        {
            get { return _selectedScreenInListVM; }
            set
            {
                // The CanDo predicates for edit, delete and the moves all read this selection.
                _selectedScreenInListVM = value;
                RaisePropertyChanged("SelectedScreenInListVM");
            }
        }
        #endregion

        #region Methods of the class

        #region Implementation of ReturnCmd
        public void DoActionReturnBackToStartView()
        {
            ActionReturnBackToStartView();
        }

        private bool CanDoReturn()
        {
            return true;
        }

        private void DoReturn()
        {
            // Routes the command through the public method, so the command and any outside caller
            // take the same path.
            DoActionReturnBackToStartView();
        }
        #endregion

        #region Implementation of TestRunApplicationRevCmd
        private bool CanDoTestRunApplicationRev()
        {
            return true;
        }

        private void DoTestRunApplicationRev()
        {
            // Passes the application and this revision to the controller's test-run dialog.
            AppCtrlLocator.AppCtrl.AppDlg.ShowDlgTestRunApplicationRev(_application, _applicationRev);
        }
        #endregion

        #region Implementation of CreateScreenCmd
        private bool CanDoCreateScreen()
        {
            return true;
        }

        private void DoCreateScreen()
        {
            string name;
            // The title and prompt are resource texts keyed by system text code names, and "Screen
            // name" pre-fills the input box.
            String title = AppCtrlLocator.AppCtrl.EditorCore.MainResxProvider.GetText(SystemTextCode.InputText.ToString());
            String question = AppCtrlLocator.AppCtrl.EditorCore.MainResxProvider.GetText(SystemTextCode.ScreenName.ToString());
            CommonDlgResult dlgRes = AppCtrlLocator.AppCtrl.CommonDlg.ShowDlgInputText(title, question, "Screen name", out name);
            // Any result other than Ok stops the command before anything is created.
            if (dlgRes != CommonDlgResult.Ok)
                return;

            Melrivo.Editor.Core.ErrorEditor errEditor;
            Screen newScreen;
            ScreenInAppRev screenInAppRev;
            // The core builds the screen from the default screen model and returns both the Screen
            // and its ScreenInAppRev link; when it fails, errEditor carries the error code.
            if(!AppCtrlLocator.AppCtrl.EditorCore.CreateScreenByName(_application, _applicationRev, 
                AppCtrlLocator.AppCtrl.EditorCore.GetDefaultScreenModel(), name, out newScreen, out screenInAppRev, out errEditor))
            {
                title = AppCtrlLocator.AppCtrl.EditorCore.MainResxProvider.GetText(SystemTextCode.DlgBoxErrorTitle.ToString());
                // The error code is also the resource key for the message text.
                question = AppCtrlLocator.AppCtrl.EditorCore.MainResxProvider.GetText(errEditor.Code);
                AppCtrlLocator.AppCtrl.CommonDlg.ShowError(title, question);
                return;
            }

            // Each new screen also gets a screen chain built from the default chain model.
            var defaultScreenChainModel = AppCtrlLocator.AppCtrl.EditorCore.GetDefaultScreenChainModel();
            AppCtrlLocator.AppCtrl.EditorCore.CreateScreenChainForScreen(newScreen, defaultScreenChainModel);

            // The new row goes to the end of the list and is selected before the detail view
            // opens.
            var screenInListVM = AddScreenToList(screenInAppRev, newScreen);
            SelectedScreenInListVM = screenInListVM;

            // Show detail of screen
            AppCtrlLocator.AppCtrl.ShowViewScreenDetail(_editApplication, _editApplicationRev, newScreen);
        }
        #endregion

        #region Implementation of EditScreenCmd
        private bool CanDoEditScreen()
        {
            // With no selection, edit and delete are disabled, so their Do methods never run on a
            // null row.
            if (this.SelectedScreenInListVM == null)
                return false;

            return true;
        }

        private void DoEditScreen()
        {
            // Opens the detail view of the selected row's screen.
            AppCtrlLocator.AppCtrl.ShowViewScreenDetail(_editApplication, _editApplicationRev, SelectedScreenInListVM.Screen);
        }

        #endregion

        #region Implementation of DeleteScreenCmd
        private bool CanDoDeleteScreen()
        {
            if (this.SelectedScreenInListVM == null)
                return false;

            return true;
        }

        private void DoDeleteScreen()
        {
            // Only a Yes answer goes on; any other answer leaves the model and the list unchanged.
            String title = "Remove the Screen";
            String question = "Do you confirm the deletion of the selected screen?";
            CommonDlgResult dlgRes = AppCtrlLocator.AppCtrl.CommonDlg.ShowQuestion(WHSize.Small, title, question);
            if (dlgRes != CommonDlgResult.Yes)
                return;

            // If the core refuses the removal, the row stays, so the list still matches the
            // revision.
            if(! AppCtrlLocator.AppCtrl.EditorCore.RemoveScreenFromApplicationRev(_application, _applicationRev, _selectedScreenInListVM.ScreenInAppRev))
            {
                return;
            }

            // The row is dropped only after the model change succeeded, and RaiseCollectionChanges
            // then notifies the view.
            ListScreenInListVM.Remove(_selectedScreenInListVM);
            ListScreenInListVM.RaiseCollectionChanges();
        }
        #endregion

        #region Implementation of MoveUpScreenCmd
        private bool CanDoMoveUpScreen()
        {
            if (_selectedScreenInListVM == null)
                return false;

            // Position 0 is the first row, which has nothing above it.
            if (_selectedScreenInListVM.Position == 0)
                return false;

            return true;
        }

        private void DoMoveUpScreen()
        {
            // The core reorders the revision first, and Position is read only after that call.
            _prirevelEditorCore.MoveUpScreenInApplicationRev(_applicationRev, _selectedScreenInListVM.ScreenInAppRev, _selectedScreenInListVM.Screen);

            // Moves the row at index Position + 1 to index Position; with Position 2 after the
            // core call, the row at index 3 goes to index 2.
            ListScreenInListVM.Move(_selectedScreenInListVM.Position + 1, _selectedScreenInListVM.Position);
            ListScreenInListVM.RaiseCollectionChanges();
        }

        #endregion

        #region Implementation of MoveDownScreenCmd
        private bool CanDoMoveDownScreen()
        {
            if (_selectedScreenInListVM == null)
                return false;

            // The last row sits at index Count - 1; with four screens, Position 3 disables the
            // command.
            if (_selectedScreenInListVM.Position == (ListScreenInListVM.Count - 1))
                return false;

            return true;
        }

        private void DoMoveDownScreen()
        {
            _prirevelEditorCore.MoveDownScreenInApplicationRev(_applicationRev, _selectedScreenInListVM.ScreenInAppRev, _selectedScreenInListVM.Screen);

            // Mirror of the move-up step: with Position 3 read after the core call, the row at
            // index 2 goes to index 3.
            ListScreenInListVM.Move(_selectedScreenInListVM.Position - 1, _selectedScreenInListVM.Position);
            ListScreenInListVM.RaiseCollectionChanges();
        }

        #endregion

        #region Implementation of EditApplicationNameCmd
        private bool CanDoEditApplicationName()
        {
            return true;
        }

        private void DoEditApplicationName()
        {
            string rev;
            // Pre-fills the box with the current name; cancelling keeps that name.
            if (AppCtrlLocator.AppCtrl.CommonDlg.ShowDlgInputText("Application Name", "Input the new name:", ApplicationName, out rev) != CommonDlgResult.Ok)
                return;

            // An unchanged name ends the command with no save and no event; the comparison is
            // case-sensitive, so a change of case alone goes on.
            if (ApplicationName.Equals(rev))
                return;

            // Empty or whitespace-only names are rejected before the uniqueness lookup.
            if (string.IsNullOrWhiteSpace(rev))
            {
                AppCtrlLocator.AppCtrl.CommonDlg.ShowError("The name is wrong!");
                return;
            }
            // Names must be unique within the current project, and any application found under the
            // new name blocks the rename.
            var editApplication = AppCtrlLocator.AppCtrl.PrirevelReposit.EditMgr.FindEditApplicationByName(
                AppCtrlLocator.AppCtrl.EditorCore.CurrProject, rev);
            if (editApplication != null)
            {
                AppCtrlLocator.AppCtrl.CommonDlg.ShowError("The name: " + rev + " is already used by another application!");
                return;
            }

            // Sets the name, saves the application through the binary manager, raises
            // ApplicationName by hand because its setter raises nothing, then fires the
            // controller's application-changed event.
            _application.Name = rev;
            AppCtrlLocator.AppCtrl.EditorCore.PrirevelReposit.BinMgr.UpdateApplication(_application);
            ApplicationName = rev;
            RaisePropertyChanged("ApplicationName");

            AppCtrlLocator.AppCtrl.RaiseEventApplicationChanged(_application);
        }
        #endregion

        #region Init of DatasAppVM

        void Init()
        {
            // Clearing first means the list is rebuilt rather than appended to; the selection is
            // not reset here.
            ListScreenInListVM.Clear();
            // Rows follow the Order values; for example, orders 5, 1 and 3 give rows in the order
            // 1, 3, 5, at indexes 0, 1 and 2.
            foreach (var screenInAppRev in _applicationRev.ListScreenInAppRev.OrderBy(s => s.Order))
            {
                // Each link holds only a screen id, so the Screen itself is fetched from the
                // binary manager.
                Screen screen = _prirevelEditorCore.PrirevelReposit.BinMgr.FindScreenById(screenInAppRev.ScreenId);

                var screenInListVM = AddScreenToList(screenInAppRev, screen);

                // Only the first row becomes selected; later rows leave the selection alone.
                if (SelectedScreenInListVM == null)
                {
                    SelectedScreenInListVM = screenInListVM;
                }
            }
        }

        /// <summary>
        /// Shared by Init and DoCreateScreen; rows are always appended at the end, never inserted.
        /// </summary>
        ScreenInListVM AddScreenToList(ScreenInAppRev screenInAppRev, Screen screen)
        {
            ScreenInListVM screenInListVM = new ScreenInListVM(screenInAppRev, screen);
            ListScreenInListVM.Add(screenInListVM);
            return screenInListVM;
        }
        #endregion
        #endregion


    }
}
