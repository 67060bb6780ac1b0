/*
 * Stands in for the editor's IAppController so that field editors looking up the controller find a
 * store, a dialog service and an editor core without any window. Only the three constructor values
 * and the two event hooks hold state. AppState always reports StillRunning, and AppDlg and
 * RunnerMgr are always null. Every window or view member throws NotSupportedException, so a test
 * that reaches one of them fails at once instead of going on quietly.
 */
using System;
using Melrivo.DataModel;
using Melrivo.DataModel.Edit;
using Melrivo.Editor.Controllers;
using Melrivo.Editor.Core;
using Melrivo.Editor.Runner;
using Melrivo.Editor.Views;
using Melrivo.Reposit.Contract;
using MoellonToolkit.CommonDlgs.Defs;
using MoellonToolkit.MVVMBase;

namespace Melrivo.Tests
{
    /// <summary>
    /// The part of the editor's controller that its field editors reach through AppCtrlLocator:
    /// the store, the editor core and the dialogs. The editor's own AppController cannot be made
    /// here, because its constructor stores a WPF window field and WPF does not load on this machine.
    /// </summary>
    internal class EditorTestController : IAppController
    {
        /// <summary>
        /// The three references are kept as given, with no null check. Tests pass the same store
        /// and core they inspect, so edits made through this controller land in those objects.
        /// </summary>
        public EditorTestController(IPrirevelReposit repo, ICommonDlg dlg, PrirevelEditorCore core)
        {
            PrirevelReposit = repo;
            CommonDlg = dlg;
            EditorCore = core;
        }

        public AppState AppState { get { return AppState.StillRunning; } }
        public IPrirevelReposit PrirevelReposit { get; private set; }
        public ICommonDlg CommonDlg { get; private set; }
        public IAppDlg AppDlg { get { return null; } }
        public PrirevelEditorCore EditorCore { get; private set; }
        public RunnerMgr RunnerMgr { get { return null; } }
        /// <summary>
        /// The Raise methods below invoke whatever a test assigns to these hooks, and do nothing
        /// while a hook is null.
        /// </summary>
        public Action EventListTextCodeChanged { get; set; }
        public Action<Application> EventApplicationChanged { get; set; }
        /// <summary>
        /// This is an explicit interface member, so SetMainWindow is reachable only through an
        /// IAppController reference.
        /// </summary>
        void IAppController.SetMainWindow(MainWindow mainWindow) { throw new NotSupportedException(); }
        public bool StartApp() { throw new NotSupportedException(); }
        public bool RequestCloseApp() { throw new NotSupportedException(); }
        public ViewModelBase ShowView(ViewDef viewName) { throw new NotSupportedException(); }
        public ViewModelBase ShowViewApplicationDetail(EditApplication editApplication, EditApplicationRev editApplicationRev) { throw new NotSupportedException(); }
        public ViewModelBase ShowViewScreenDetail(EditApplication editApplication, EditApplicationRev editApplicationRev, Screen screen) { throw new NotSupportedException(); }
        public bool CloseView(ViewDef viewName) { throw new NotSupportedException(); }
        public ViewModelBase CreateVM(ViewDef viewName) { throw new NotSupportedException(); }
        public ViewModelBase GetVM(ViewDef viewName) { throw new NotSupportedException(); }
        public void RaiseEventListTextCodeChanged() { EventListTextCodeChanged?.Invoke(); }
        public void RaiseEventApplicationChanged(Application application) { EventApplicationChanged?.Invoke(application); }
    }
}
