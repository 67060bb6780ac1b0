/*
 * Stands in for the launcher's IAppController, holding the store, dialog service and run core
 * given at construction. AppState always reports StillRunning and AppDlg is always null. Every
 * other member, including the run and export calls, throws NotSupportedException, so the start
 * lists can read the three values but a test that starts a run or an export through this
 * controller fails.
 */
using System;
using Melrivo.DataModel;
using Melrivo.Launcher.Controllers;
using Melrivo.Launcher.Core;
using Melrivo.Launcher.Views;
using Melrivo.Reposit.Contract;
using MoellonToolkit.CommonDlgs.Defs;
using MoellonToolkit.MVVMBase;

namespace Melrivo.Tests
{
    /// <summary>
    /// The part of the launcher's controller that its start lists reach through AppCtrlLocator:
    /// the store, the run core and the dialogs. The launcher's own AppController cannot be made
    /// here, for the same reason as the editor's (EditorTestController).
    /// </summary>
    internal class LauncherTestController : IAppController
    {
        /// <summary>
        /// Keeps the three values as given. Tests pass the same core they drove through RunDriver,
        /// so runs made there appear in the lists.
        /// </summary>
        public LauncherTestController(IPrirevelReposit repo, ICommonDlg dlg, LauncherCore core)
        {
            PrirevelReposit = repo;
            CommonDlg = dlg;
            RunnerCore = core;
        }

        public AppState AppState { get { return AppState.StillRunning; } }
        public IPrirevelReposit PrirevelReposit { get; private set; }
        public ICommonDlg CommonDlg { get; private set; }
        public IAppDlg AppDlg { get { return null; } }
        public LauncherCore RunnerCore { get; private set; }
        void IAppController.SetMainWindow(MainWindow mainWindow) { throw new NotSupportedException(); }
        public bool StartApp() { throw new NotSupportedException(); }
        public bool RequestCloseApp() { throw new NotSupportedException(); }
        public ViewModelBase ShowView(ViewDef viewName) { throw new NotSupportedException(); }
        public bool CloseView(ViewDef viewName) { throw new NotSupportedException(); }
        public ViewModelBase CreateVM(ViewDef viewName) { throw new NotSupportedException(); }
        public ViewModelBase GetVM(ViewDef viewName) { throw new NotSupportedException(); }
        /// <summary>
        /// Tests start and resume runs on LauncherCore directly, not through these controller
        /// calls.
        /// </summary>
        public void SetApplicationRevToExecute(ApplicationRev applicationRev, ExeApplicationRevParams exeParams) { throw new NotSupportedException(); }
        public void SetExeApplicationRevToResume(ExeApplicationRev exeApplicationRev, ExeApplicationRevParams exeParams) { throw new NotSupportedException(); }
        public bool ExportExecResult(ExecResultExportType type, string pathName, Application application, ApplicationRev applicationRev, ExeApplicationRev exeApplicationRev) { throw new NotSupportedException(); }
    }
}
