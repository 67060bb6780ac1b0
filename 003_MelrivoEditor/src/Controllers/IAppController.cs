/*
 * Declares the contract for the editor's central controller, through which view models reach
 * shared services: the application state, the repository, the dialog helpers, the editor core and
 * the test runner. Views are shown, closed and given view models by a ViewDef value, and the
 * application and screen detail views also take the objects they display. Two notifications are
 * exposed as delegate-typed properties, each paired with a Raise method.
 */
namespace Melrivo.Editor.Controllers
{
  using System;
  using System.Runtime.CompilerServices;
  using Melrivo.DataModel;
  using Melrivo.DataModel.Edit;
  using Melrivo.Editor.Core;
  using Melrivo.Editor.Runner;
  using Melrivo.Editor.Views;
  using Melrivo.Reposit.Contract;
  using MoellonToolkit.CommonDlgs.Defs;
  using MoellonToolkit.MVVMBase;
  using NLog;
  using Application = DataModel.Application;

  public interface IAppController
  {
    AppState AppState { get; }
    IPrirevelReposit PrirevelReposit { get; }
    ICommonDlg CommonDlg { get; }
    IAppDlg AppDlg { get; }

    PrirevelEditorCore EditorCore { get; }
    RunnerMgr RunnerMgr { get; }

    /// <summary>
    /// These are properties of delegate type, not C# events, so a caller assigns a handler rather
    /// than adding one with +=.
    /// </summary>
    Action EventListTextCodeChanged { get; set; }
    Action<Application> EventApplicationChanged { get; set; }

    void SetMainWindow(MainWindow mainWindow);
    bool StartApp();
    bool RequestCloseApp();
    /// <summary>
    /// Each view method returns the view model as the ViewModelBase base type, so callers cast it
    /// to the concrete type they expect.
    /// </summary>
    ViewModelBase ShowView(ViewDef viewName);
    ViewModelBase ShowViewApplicationDetail(EditApplication editApplication, EditApplicationRev editApplicationRev);
    ViewModelBase ShowViewScreenDetail(EditApplication editApplication, EditApplicationRev editApplicationRev, Screen screen);
    bool CloseView(ViewDef viewName);
    ViewModelBase CreateVM(ViewDef viewName);
    ViewModelBase GetVM(ViewDef viewName);

    void RaiseEventListTextCodeChanged();
    void RaiseEventApplicationChanged(Application application);
  }
}
