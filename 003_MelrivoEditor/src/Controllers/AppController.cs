/*
 * Acts as the editor's central controller. It owns the repository, the common and application
 * dialog services, the editing core and the runner manager, and it decides which view model fills
 * the main window's content area. The constructor builds the editing core and the runner manager,
 * then Init makes sure a default project exists and selects it. SetMainWindow must be called
 * before StartApp, because ShowViewMain binds and shows that window; StartApp then raises
 * AppInitDoneEvent. Detail views are shown by replacing MainWindowVM.ContentVM, and each one
 * receives a callback that restores the previous content. Two Action properties act as
 * single-subscriber change notifications, fired through the Raise methods.
 */
using MoellonToolkit.CommonDlgs.Defs;
using MoellonToolkit.MVVMBase;
using Melrivo.DataModel;
using Melrivo.Reposit.Contract;
using Melrivo.Editor.Core;
using Melrivo.Editor.ViewModels;
using Melrivo.Editor.Views;
using System;
using Melrivo.Editor.Runner;
using Melrivo.Launcher.Core;
using Melrivo.DataModel.Edit;

namespace Melrivo.Editor.Controllers
{

    public class AppController : IAppController
    {

        #region 010-COMMON.VAR

        /// <summary>
        /// Starts as DoNotExist. Within this class it only changes to Closing, inside
        /// RequestCloseApp after the user confirms.
        /// </summary>
        AppState _appState = AppState.DoNotExist;

        public event EventHandler AppInitDoneEvent;

        private Melrivo.Reposit.Contract.IPrirevelReposit _prirevelReposit;
        private ICommonDlg _commonDlg;

        // Controller (in Controllers) for editing data - Not window dialogs
        public PrirevelEditorCore EditorCore { get; private set; }

        // Controller (in Controllers) for Application runner (in MelrivoEditor) . Not dialogs for runner.
        public RunnerMgr RunnerMgr { get; private set; }

        public LauncherCore RunnerCore { get; private set; }

        IAppDlg _appDlg;

        // The main window
        MainWindow _mainWindow = null;

        #endregion 010-COMMON.VAR


        #region 015-PROPERTIES

        #region 075-CONTENT.WINDOWS.PROPERTIES

        #region 100-MAIN.WIN.PROPERTIES

        public Views.MainWindow MainWindow { get { return _mainWindow; } }


        public AppState AppState
        {
            get
            {
                return _appState;
            }
        }

        #endregion 100-MAIN.WIN.PROPERTIES



        #endregion 075-CONTENT.WINDOWS.PROPERTIES


        #region 095-CONTROLLER.PROPERTIES

        public Melrivo.Reposit.Contract.IPrirevelReposit PrirevelReposit
        {
            get
            {
                return _prirevelReposit;
            }
        }

        public ICommonDlg CommonDlg
        {
            get
            {
                return _commonDlg;
            }
        }

        public IAppDlg AppDlg
        {
            get
            {
                return _appDlg;
            }
        }

        #endregion 095-CONTROLLER.PROPERTIES


        /// <summary>
        /// These are plain delegates rather than events, so assigning one replaces any earlier
        /// handler. The Raise methods invoke them only when they are set.
        /// </summary>
        public Action EventListTextCodeChanged { get; set; }

        public Action<Melrivo.DataModel.Application> EventApplicationChanged { get; set; }


        #endregion

        #region 012-CONSTRUCTOR
        public AppController(IPrirevelReposit prirevelReposit, ICommonDlg commonDlg, IAppDlg appDlg)
        {
            this._prirevelReposit = prirevelReposit;
            this._commonDlg = commonDlg;
            this._appDlg = appDlg;
            this.EditorCore = new PrirevelEditorCore(prirevelReposit);
            this.RunnerMgr = new Melrivo.Editor.Runner.RunnerMgr(commonDlg, prirevelReposit);

            Init();

        }

        /// <summary>
        /// Looks up the default project by name and creates and saves it when absent, so EditorCore
        /// always has a project once construction finishes.
        /// </summary>
        void Init()
        {

            Melrivo.DataModel.Edit.Project proj =  _prirevelReposit.EditMgr.FindProjectByName(DataModelDef.ProjectNameDefault);
            if (proj == null)
            {
                proj = new Project();
                proj.Name = DataModelDef.ProjectNameDefault;
                _prirevelReposit.EditMgr.SaveProject(proj);
            }

            this.EditorCore.SetProject(proj);
        }
        #endregion 012-CONSTRUCTOR


        #region 039-ORGA.CONTROLLER



        public void SetMainWindow(MainWindow mainWindow)
        {
            this._mainWindow = mainWindow;
        }



        /// <summary>
        /// Returns true when the app is closing or the user answered Yes, and false when the user
        /// declines. Once the state is Closing, the method returns true immediately without asking
        /// again.
        /// </summary>
        public bool RequestCloseApp()
        {
            if (_appState == AppState.Closing) return true;

            // Dialog texts come from the editor core's resource provider, keyed by the names of
            // the SystemTextCode enum members.
            string caption = AppCtrlLocator.AppCtrl.EditorCore.MainResxProvider.GetText(DataModel.DataModelDef.SystemTextCode.DlgBoxExitSoftTitle.ToString());
            string question = AppCtrlLocator.AppCtrl.EditorCore.MainResxProvider.GetText(DataModel.DataModelDef.SystemTextCode.DlgBoxExitSoftText.ToString());
            CommonDlgResult res = _commonDlg.ShowDlg(caption, question, CommonDlgIcon.Question, CommonDlgButtons.YesNo);
            if (res != CommonDlgResult.Yes)
                return false;

            // The state is set before Shutdown so that any close request arriving during shutdown
            // takes the early return instead of asking again.
            _appState = AppState.Closing;

            System.Windows.Application.Current.Shutdown();
            return true;
        }

        #endregion  039-ORGA.CONTROLLER



        #region 051-VIEW.CONTROLLER



        /// <summary>
        /// Only ViewDef.Main is handled. Any other value returns null and leaves the current
        /// content unchanged.
        /// </summary>
        public ViewModelBase ShowView(ViewDef viewName)
        {
            switch (viewName)
            {
                case ViewDef.Main:
                    return ShowViewMain();
            }
            return null;
        }


        public ViewModelBase ShowViewApplicationDetail(EditApplication editApplication, EditApplicationRev editApplicationRev)
        {
            // The runtime application records are found by the ids stored in the edit objects, and
            // the detail view model gets both forms.
            var application = _prirevelReposit.BinMgr.FindApplicationById(editApplication.ApplicationId);

            var applicationRev = _prirevelReposit.BinMgr.FindApplicationRevById(editApplicationRev.ApplicationRevId);

            // Kept in a field so the screen detail view can return to this same view model.
            _applicationDetailVM = new ApplicationDetailVM(editApplication, editApplicationRev, application, applicationRev);
     
            _mainVM.ContentVM = _applicationDetailVM;

            _applicationDetailVM.ActionReturnBackToStartView = DoActionReturnBackToStartView;
            return _mainVM.ContentVM;
        }



        /// <summary>
        /// This view model is not stored. Its return callback shows the last stored
        /// application-detail view model, so this view is expected to be opened from one.
        /// </summary>
        public ViewModelBase ShowViewScreenDetail(EditApplication editApplication, EditApplicationRev editApplicationRev, Screen screen)
        {
            var application = _prirevelReposit.BinMgr.FindApplicationById(editApplication.ApplicationId);

            var applicationRev = _prirevelReposit.BinMgr.FindApplicationRevById(editApplicationRev.ApplicationRevId);

            var screenDetailVM = new ScreenDetailVM(editApplication, editApplicationRev, application, applicationRev, screen);

            _mainVM.ContentVM = screenDetailVM;

            screenDetailVM.ActionReturnBackToApplicationDetailView = DoActionReturnBackToApplicationDetailView;
            return _mainVM.ContentVM;
        }



        /// <summary>
        /// No view is handled here, so this always returns false.
        /// </summary>
        public bool CloseView(ViewDef viewName)
        {
            switch (viewName)
            {
                default:
                    break;
            }
            return false;
        }



        /// <summary>
        /// For Main this does exactly what ShowView does, including showing the window.
        /// </summary>
        public ViewModelBase CreateVM(ViewDef viewName)
        {
            switch (viewName)
            {
                case ViewDef.Main:
                    return ShowViewMain();

                default:
                    break;
            }
            return null;
        }



        /// <summary>
        /// Returns the cached main view model, which is null until ShowViewMain has run once.
        /// </summary>
        public ViewModelBase GetVM(ViewDef viewName)
        {
            switch (viewName)
            {
                case ViewDef.Main:
                    return _mainVM;
                default:
                    break;
            }

            return null;
        }

        #endregion 051-VIEW.CONTROLLER



        #region 053-VIEW.METHODS

        /// <summary>
        /// Always returns true. Subscribers to AppInitDoneEvent are notified only after the main
        /// view is shown.
        /// </summary>
        public bool StartApp()
        {
            ShowView(ViewDef.Main);

            if (AppInitDoneEvent != null)
                AppInitDoneEvent.Invoke(this, new EventArgs());

            return true;
        }

        #endregion 053-VIEW.METHODS


        #region 040-CONTROLLER

        public void RaiseEventListTextCodeChanged()
        {
            EventListTextCodeChanged?.Invoke();
        }


        public void RaiseEventApplicationChanged(Melrivo.DataModel.Application application)
        {
            EventApplicationChanged?.Invoke(application);
        }

        #endregion 040-CONTROLLER



        #region 075-CONTENT.WINDOWS


        #region 100-MAIN.WIN.MEMBERS

        /// <summary>
        /// Created on the first ShowViewMain and kept for the lifetime of the controller. Every
        /// content switch replaces its ContentVM.
        /// </summary>
        MainWindowVM _mainVM;

        EditorStartVM _editorStartVM;
        ApplicationDetailVM _applicationDetailVM;


        #endregion 100-MAIN.WIN.MEMBERS

        #endregion 075-CONTENT.WINDOWS


        #region 100-MAIN.WIN.METHODS

        /// <summary>
        /// Creates the main view model and sets the window's DataContext only once. Each call
        /// builds a fresh EditorStartVM, so the start view state is rebuilt every time. Requires
        /// SetMainWindow to have been called.
        /// </summary>
        MainWindowVM ShowViewMain()
        {
            if (_mainVM == null)
            {
                _mainVM = new MainWindowVM();
                _mainWindow.DataContext = _mainVM;
            }

            _editorStartVM = new EditorStartVM();

            _mainVM.ContentVM = _editorStartVM;

            _mainWindow.Show();

            return _mainVM;
        }




        #endregion 100-MAIN.WIN.METHODS


        #region 109-VM.CALLBACK


        /// <summary>
        /// Returns to the same start view model instance and refreshes it, instead of creating a
        /// new one.
        /// </summary>
        void DoActionReturnBackToStartView()
        {
            _mainVM.ContentVM = _editorStartVM;
            _editorStartVM.Refresh();
        }

        void DoActionReturnBackToApplicationDetailView()
        {
            // Shows the application-detail view model that was stored last.
            _mainVM.ContentVM = _applicationDetailVM;
        }

        #endregion 109-VM.CALLBACK
    }

}
