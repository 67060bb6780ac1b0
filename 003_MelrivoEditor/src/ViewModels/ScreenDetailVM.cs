/*
 * Backs the detail view of one screen of an application revision. The constructor stores the edit
 * and data objects, then builds three child view models, for the screen's steps and components,
 * its screen chain and its parameters, before calling Init. The parameters child receives
 * RefreshScreenName as a callback, and ScreenName is read live from the screen. Both commands are
 * always enabled: one opens the test-run dialog for the screen, and the other invokes the
 * ActionReturnBackToApplicationDetailView delegate. The owner must assign that delegate before
 * Return is used.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Melrivo.DataModel;
using Melrivo.DataModel.Edit;
using MoellonToolkit.MVVMBase;
using Melrivo.Editor.Controllers;
using Melrivo.Editor.Core;

namespace Melrivo.Editor.ViewModels
{
    public class ScreenDetailVM : ContentBaseVM
    {
        PrirevelEditorCore _prirevelEditorCore;
        EditApplication _editApplication;
        EditApplicationRev _editApplicationRev;
        Application _application;
        ApplicationRev _applicationRev;
        Screen _screen;

        public ScreenDetailVM(
            EditApplication editApplication,
            EditApplicationRev editApplicationRev,
            Application application, ApplicationRev applicationRev,
            Screen screen)
        {

            _prirevelEditorCore = AppCtrlLocator.AppCtrl.EditorCore;

            _editApplication = editApplication;
            _editApplicationRev = editApplicationRev;

            _application = application;
            _applicationRev = applicationRev;

            _screen = screen;

            // StepsComponentsVM uses the core from AppCtrlLocator directly, the same instance just
            // stored in _prirevelEditorCore.
            StepsComponentsVM = new ScreenDetail_StepsComponentsVM(AppCtrlLocator.AppCtrl.EditorCore, application, applicationRev, screen);

            ScreenChainVM = new ScreenDetail_ScreenChainVM(screen);
            ScreenParametersVM = new ScreenDetail_ParametersVM(application, screen, RefreshScreenName);

            ListEditScreenInListVM = new ObservableCollection<ScreenInListVM>();


            Init();

        }


        #region command
        private ICommand _testRunScreenCmd;
        public ICommand TestRunScreenCmd
        {
            get
            {
                if (_testRunScreenCmd == null)
                {
                    // The command is created lazily on the first get, so every later read returns
                    // the same instance to the binding.
                    _testRunScreenCmd = new RelayCommand(param => this.DoTestRunScreen(), param => this.CanDoTestRunScreen());
                }
                return _testRunScreenCmd;
            }
        }

        private ICommand _returnCmd;
        public ICommand ReturnCmd
        {
            get
            {
                if (_returnCmd == null)
                {
                    _returnCmd = new RelayCommand(param => this.DoReturn(), param => this.CanDoReturn());
                }
                return _returnCmd;
            }
        }
        #endregion

        public ScreenDetail_StepsComponentsVM StepsComponentsVM { get; set; }
        public ScreenDetail_ScreenChainVM ScreenChainVM { get; set; }
        public ScreenDetail_ParametersVM ScreenParametersVM { get; set; }
        public String ScreenName
        {
            get
            {
                return _screen.Name;
            }
        }

        public ObservableCollection<ScreenInListVM> ListEditScreenInListVM { get; private set; }

        StepInListVM _selectedEditStepInListVM = null;
        public StepInListVM SelectedEditStepInListVM
        {
            get
            {
                return _selectedEditStepInListVM;
            }
            set
            {
                _selectedEditStepInListVM = value;
            }
        }
        /// <summary>
        /// This is a public delegate field; if no handler is assigned,
        /// DoActionReturnBackToApplicationDetailView throws NullReferenceException.
        /// </summary>
        public Action ActionReturnBackToApplicationDetailView;

        public void DoActionReturnBackToApplicationDetailView()
        {
            ActionReturnBackToApplicationDetailView();
        }

        private bool CanDoTestRunScreen()
        {
            return true;
        }
        private void DoTestRunScreen()
        {
            // The dialog receives the plain application, revision and screen, not the edit
            // wrappers passed to the constructor.
            AppCtrlLocator.AppCtrl.AppDlg.ShowDlgTestRunScreen(_application, _applicationRev, _screen);
        }

        private bool CanDoReturn()
        {
            return true;
        }
        private void DoReturn()
        {
            DoActionReturnBackToApplicationDetailView();
        }

        void Init()
        {
        }

        /// <summary>
        /// The newScreenName argument is ignored; the notification makes bindings re-read
        /// ScreenName, which comes from _screen.Name rather than from the passed value.
        /// </summary>
        void RefreshScreenName(String newScreenName)
        {
            this.RaisePropertyChanged("ScreenName");
        }
    }
}
