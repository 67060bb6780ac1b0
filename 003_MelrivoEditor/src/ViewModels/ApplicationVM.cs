/*
 * Wraps one application for display, pairing its edit records with the bin application and
 * revision. Name, dates and description read from the application, so it must not be null. Values
 * that depend on the revision fall back when there is none: 0 screens, "-" for the publish stage
 * and an empty consistency. Only the two edit properties raise change notifications.
 */
namespace Melrivo.Editor.ViewModels
{
  using Melrivo.DataModel.Edit;
  using System;
  using MoellonToolkit.MVVMBase;
  using Melrivo.Editor.Controllers;
  using System.Linq;

  public class ApplicationVM : ViewModelBase
  {
    private EditApplication _editApp;
    private EditApplicationRev _editAppRev;
    private DataModel.Application _app;
    private DataModel.ApplicationRev _appRev;

    public ApplicationVM(EditApplication editApp, EditApplicationRev editAppRev, DataModel.Application app, DataModel.ApplicationRev appRev)
    {
      _editApp = editApp;
      _editAppRev = editAppRev;
      _app = app;
      _appRev = appRev;
    }

    public EditApplication EditApplication
    {
      get { return _editApp; }
      set
      {
        _editApp = value;
        RaisePropertyChanged("EditApplication");
      }
    }

    public EditApplicationRev EditApplicationRev
    {
      get { return _editAppRev; }
      set
      {
        _editAppRev = value;
        RaisePropertyChanged("EditApplicationRev");
      }
    }

    public DataModel.Application Application
    {
      get { return _app; }
      // The setter raises no notification, so bound values derived from the application do not
      // refresh when it is replaced.
      set
      {
        _app = value;
      }
    }

    public DataModel.ApplicationRev ApplicationRev
    {
      get { return _appRev; }
      set
      {
        // Replacing the revision raises no notification either, so ScreensCount, PublishStage and
        // Consistency stay stale in bindings until something re-reads them.
        _appRev = value;
      }
    }

    public string Name { get { return _app.Name; } }
    public DateTime DTCreation { get { return _app.DTCreation; } }
    public DateTime DTLastModification { get { return _app.DTLastModification; } }
    public int ScreensCount
    {
      get
      {
        if (_appRev != null)
          return _appRev.ListScreenInAppRev.Count();
        else
          return 0;
      }
    }
    public string PublishStage { get { if (_appRev != null) return _appRev.PublishState.ToString(); else return "-"; } }

    public string Consistency
    {
      get
      {
        if (_appRev == null)
          return "";

        DataModel.RunConsistencyApplicationRev runConsistencyApplicationRev;
        // Every read runs the full consistency check through the locator's editor core and returns
        // only the name of the resulting state.
        AppCtrlLocator.AppCtrl.EditorCore.RunConsistencyMgr.ProcessConsistency(_app, _appRev, out runConsistencyApplicationRev);
        return runConsistencyApplicationRev.State.ToString();
      }
    }
    public string ApplicationDescription { get { return _app.Description; } }
  }
}
