/*
 * Backs the main window. The parameterless constructor takes the controller from AppCtrlLocator,
 * so the locator must be set before the window's view model is created. Init builds the title and
 * the main menu view model over the same controller. IsWindowClosing is true only while the
 * application state is Closing, and the close command asks the controller to close.
 */
namespace Melrivo.Editor.ViewModels
{
  using System;
  using MoellonToolkit.MVVMBase;
  using Melrivo.Editor.Controllers;
  using System.Windows.Input;
  using System.Reflection;

  public class MainWindowVM : ViewModelBase
  {
    private IAppController _appCtrl;

    private ICommand _requestCloseWindowCmd;

    private Cursor _cursor;

    private string _name;
    private ContentBaseVM _contentVM;
    private AppMainMenuVM _appMainMenuVM;

    public MainWindowVM() 
    {
      _appCtrl = AppCtrlLocator.AppCtrl;
      Init();
    }

    public string Name { get { return _name; } }

    /// <summary>
    /// The setter raises no change notification, so a bound cursor does not update when it is set.
    /// </summary>
    public Cursor Cursor
    {
      get { return _cursor; }
      set
      {
        _cursor = value;
      }
    }

    public AppMainMenuVM AppMainMenuVM { get { return _appMainMenuVM; } }

    public bool IsWindowClosing
    {
      get
      {
        if (_appCtrl.AppState == AppState.Closing)
          return true;
        else
          return false;
      }
    }

    public ContentBaseVM ContentVM
    {
      get { return _contentVM; }
      set
      {
        // Assigning the same instance returns early, so no redundant change notification is
        // raised.
        if (this._contentVM == value)
          return;

        _contentVM = value;
        RaisePropertyChanged("ContentVM");
      }
    }

    public ICommand RequestCloseWindowCmd
    {
      get
      {
        if (_requestCloseWindowCmd == null)
        {
          _requestCloseWindowCmd = new RelayCommand(param => this.DoRequestCloseWindowCmd(), param => this.CanDoRequestCloseWindowCmd());
        }
        return _requestCloseWindowCmd;
      }
    }

    private bool CanDoRequestCloseWindowCmd() { return true; }
    private void DoRequestCloseWindowCmd()
    {
      _appCtrl.RequestCloseApp();
    }

    private void Init()
    {
      _name = "Melrivo Editor - " + Assembly.GetEntryAssembly().GetName().Version;

      _appMainMenuVM = new AppMainMenuVM(_appCtrl);
    }
  }
}
