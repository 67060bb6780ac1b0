/*
 * Central controller for the launcher. It holds the repository, the dialog services, the main
 * window and a LauncherCore that is created and initialised in the constructor, and run-related
 * calls are passed on to that core. SetMainWindow must be called before ShowView(Main), and the
 * main view must be shown before ShowView(StartRunApplication), because each step uses fields set
 * by the one before. A run swaps the main content to a UCRunApplicationVM, and its end callback
 * swaps back to the reused start view. RequestCloseApp asks for confirmation, aborts a run in
 * progress if there is one, then shuts the application down.
 */
using System;
using System.Windows;
using NLog;

using MoellonToolkit.MVVMBase;
using MoellonToolkit.CommonDlgs.Defs;

using Melrivo.Launcher.Views;
using Melrivo.Launcher.ViewModels;
using Melrivo.Launcher.Core;

using Melrivo.Reposit.Contract;
using Melrivo.DataModel;

using static Melrivo.DataModel.DataModelDef;

namespace Melrivo.Launcher.Controllers
{
    public class AppController : IAppController
    {
        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        private IPrirevelReposit _prirevelReposit;
        private ICommonDlg _commonDlg;
        private IAppDlg _appDlg;
        private MainWindowVM _mainVM;
        private MainWindow _mainWindow;
        /// <summary>
        /// Starts as StillRunning, and RequestCloseApp is the only place that changes it, setting
        /// it to Closing.
        /// </summary>
        private AppState _appState = AppState.StillRunning;
        public MainWindow MainWindow { get { return _mainWindow; } }
        public AppState AppState { get { return _appState; } }
        public IPrirevelReposit PrirevelReposit { get { return _prirevelReposit; } }
        public ICommonDlg CommonDlg { get { return _commonDlg; } }
        public IAppDlg AppDlg { get { return _appDlg; } }
        /// <summary>
        /// Created once per controller, and every run, resume and export call is passed on to it.
        /// </summary>
        public LauncherCore RunnerCore { get; private set; }

        /// <summary>
        /// These builders are rebuilt on each ShowView(StartRunApplication), and all of them share
        /// one CommonVMBuilder.
        /// </summary>
        private CommonVMBuilder _commonVMBuilder;
        private ScreenVMBuilder _screenVMBuilder;
        private ScreenChainVMBuilder _screenChainVMBuilder;
        private StepVMBuilder _stepVMBuilder;
        /// <summary>
        /// Created lazily on the first main view and then reused, so its state lives across runs
        /// and is refreshed when each run ends.
        /// </summary>
        private RunnerStartVM _runnerStartVM = null;

        public event EventHandler AppInitDoneEvent;
        /// <summary>
        /// The core is initialised before the controller's own Init. The main window is not known
        /// yet, so nothing here may show a view.
        /// </summary>
        public AppController(IPrirevelReposit prirevelReposit, ICommonDlg commonDlg, IAppDlg appDlg)
        {
            _prirevelReposit = prirevelReposit;
            _commonDlg = commonDlg;
            _appDlg = appDlg;

            RunnerCore = new LauncherCore(prirevelReposit);
            RunnerCore.Init();
            Init();
        }

        public void SetMainWindow(MainWindow mainWindow)
        {
            _mainWindow = mainWindow;
        }
        /// <summary>
        /// Returns true when the app is shutting down and false when the user cancels; any stage
        /// other than Ready counts as a run in progress.
        /// </summary>
        public bool RequestCloseApp()
        {
            // Once closing has begun, a repeated request returns true at once without showing a
            // second dialog.
            if (_appState == AppState.Closing)
                return true;

            // Regarde si on est dans un état ou l'exec est en cours
            if (RunnerCore.CurrRunStage == RunStage.Ready)
            {
                // Demande une confirm
                string question = AppCtrlLocator.AppCtrl.RunnerCore.MainResxProvider.GetText(SystemTextCode.DlgBoxExitSoftText.ToString());
                string caption = AppCtrlLocator.AppCtrl.RunnerCore.MainResxProvider.GetText(SystemTextCode.DlgBoxExitSoftTitle.ToString());

                // Any result other than Ok, including a dialog closed without choosing, cancels
                // the close.
                if (_commonDlg.ShowDlg(WHSize.MiddleSize, caption, question, CommonDlgIcon.Question, CommonDlgButtons.OkCancel) != CommonDlgResult.Ok)
                    return false;
            }
            else
            {
                string question = AppCtrlLocator.AppCtrl.RunnerCore.MainResxProvider.GetText(SystemTextCode.DlgBoxExitSoftButAppliRunningText.ToString());
                string caption = AppCtrlLocator.AppCtrl.RunnerCore.MainResxProvider.GetText(SystemTextCode.DlgBoxExitSoftButAppliRunningTitle.ToString());

                // The abort below is sent only after Ok, so cancelling here leaves the running
                // execution untouched.
                if (_commonDlg.ShowDlg(WHSize.MiddleSize, caption, question, CommonDlgIcon.Warning, CommonDlgButtons.OkCancel) != CommonDlgResult.Ok)
                    return false;

                // On remonte l'abort à la lib, pour faire le nécessaire coté serv
                RunnerCore.DoActionEmergencyAbort();

            }
            // The state is set before Shutdown, so any close request arriving afterwards takes the
            // early return.
            _appState = AppState.Closing;
            // Because App uses OnExplicitShutdown, this call is what actually ends the process.
            System.Windows.Application.Current.Shutdown();
            return true;

        }
        /// <summary>
        /// Any view name other than the two handled returns null.
        /// </summary>
        public ViewModelBase ShowView(ViewDef viewName)
        {
            switch (viewName)
            {
                case ViewDef.Main:
                    return ShowViewMain();
                case ViewDef.StartRunApplication:
                    return ShowViewStartRunApplication();
            }
            return null;
        }
        public bool CloseView(ViewDef viewName)
        {
            switch (viewName)
            {
                case ViewDef.Main:
                    break;
                case ViewDef.StartRunApplication:
                    break;
            }
            return false;
        }
        /// <summary>
        /// For Main this goes through ShowViewMain, so it also shows the window. Other names return
        /// null.
        /// </summary>
        public ViewModelBase CreateVM(ViewDef viewName)
        {
            switch (viewName)
            {
                case ViewDef.Main:
                    return ShowViewMain();
                case ViewDef.StartRunApplication:
                    break;
            }
            return null;
        }
        /// <summary>
        /// Returns null until the main view has been shown once.
        /// </summary>
        public ViewModelBase GetVM(ViewDef viewName)
        {
            switch (viewName)
            {
                case ViewDef.Main:
                    return _mainVM;
                case ViewDef.StartRunApplication:
                    break;
            }
            return null;
        }
        /// <summary>
        /// The event fires only after the main window is shown, and the method always returns true.
        /// </summary>
        public bool StartApp()
        {
            ShowView(ViewDef.Main);

            if (AppInitDoneEvent != null)
                AppInitDoneEvent(this, new EventArgs());
            return true;
        }

        //*************************************************
        //              Relatif à la runner lib
        //***************************************************

        public void SetApplicationRevToExecute(ApplicationRev applicationRev, ExeApplicationRevParams exeParams)
        {
            RunnerCore.SetApplicationRevToExecute(applicationRev, exeParams);
        }

        public void SetExeApplicationRevToResume(ExeApplicationRev exeApplicationRev, ExeApplicationRevParams exeParams)
        {
            RunnerCore.SetExeApplicationRevToResume(exeApplicationRev, exeParams);
        }

        public bool ExportExecResult(ExecResultExportType type, string pathName, Melrivo.DataModel.Application applicationDesc, ApplicationRev applicationRev, ExeApplicationRev exeResRawApplicationRev)
        {
            // The result is whatever the core's exporter returns for this export type and path.
            return RunnerCore.ExecResultExporter.ExportExecResult(type, pathName, applicationDesc, applicationRev, exeResRawApplicationRev);
        }

        //*********************************************
        //              Private FUNC
        //****************************************

        private void Init()
        {
        }



        /// <summary>
        /// The main VM and the window DataContext are created only once. Every call sets the
        /// content back to the shared start VM.
        /// </summary>
        private MainWindowVM ShowViewMain()
        {
            #region GERE VM

            if (_mainVM == null)
            {
                _mainVM = new MainWindowVM();
                // Throws if SetMainWindow was not called first.
                _mainWindow.DataContext = _mainVM;
            }

            if (_runnerStartVM == null)
                _runnerStartVM = new RunnerStartVM();

            _mainVM.ContentVM = _runnerStartVM;
            // mainWindow.Show() must be called at the end
            _mainWindow.Show();
            return _mainVM;
            #endregion
        }
        private ViewModelBase ShowViewStartRunApplication()
        {
            _commonVMBuilder = new CommonVMBuilder(RunnerCore);
            _screenVMBuilder = new ScreenVMBuilder(RunnerCore, _commonVMBuilder);
            _stepVMBuilder = new StepVMBuilder(RunnerCore, _commonVMBuilder);
            // Every chain button fires the core's DoActionUIButtonIsFired, handing it the button
            // and its link.
            _screenChainVMBuilder = new ScreenChainVMBuilder(RunnerCore.DoActionUIButtonIsFired, _commonVMBuilder);

            UCRunApplicationVM ucRunApplicationVM = new UCRunApplicationVM(CommonDlg, RunnerCore, _screenVMBuilder, _screenChainVMBuilder, _stepVMBuilder);
            // Shown and hooked up before StartRun, so a run that ends inside StartRun itself
            // switches back to the start view.
            _mainVM.ContentVM = ucRunApplicationVM;
            ucRunApplicationVM.ActionExecutionEnds = ActionExecutionEnds;
            ucRunApplicationVM.StartRun();
            // If the run already ended inside StartRun, this returns the start VM rather than the
            // run VM.
            return _mainVM.ContentVM;
        }

        /// <summary>
        /// The start VM is refreshed before it is put back, so the view shows updated data. This
        /// needs the main view to have been shown earlier.
        /// </summary>
        private void ActionExecutionEnds()
        {
            _runnerStartVM.Refresh();
            _mainVM.ContentVM = _runnerStartVM;
        }
    }
}
