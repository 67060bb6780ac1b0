/*
 * Backs the main menu with three commands: Help, About and Exit. Each RelayCommand is created on
 * the first read of its property and reused afterwards, and every one can always run. Help opens
 * the help file located in the executable's base directory. About and Exit hand off to the
 * controller's dialog helper and to RequestCloseApp; the result of each call is not used here.
 */
namespace Melrivo.Editor.ViewModels
{
  using System;
  using MoellonToolkit.MVVMBase;
  using System.Windows.Input;
  using Melrivo.Editor.Controllers;
  using NLog;

  public class AppMainMenuVM : ViewModelBase
  {
    private IAppController _appCtrl;

    private ICommand _exitAppCmd;
    private ICommand _helpAppCmd;
    private ICommand _aboutAppCmd;

    public AppMainMenuVM(IAppController appCtrl)
    {
      _appCtrl = appCtrl;
      Init();
    }

    /// <summary>
    /// Lazy creation keeps the same command instance for every binding that reads the property.
    /// </summary>
    public ICommand HelpAppCmd
    {
      get
      {
        if (_helpAppCmd == null)
        {
          _helpAppCmd = new RelayCommand(param => this.DoHelpApp(), param => this.CanDoHelpApp());
        }
        return _helpAppCmd;
      }
    }

    public ICommand AboutAppCmd
    {
      get
      {
        if (_aboutAppCmd == null)
        {
          _aboutAppCmd = new RelayCommand(param => this.DoAboutApp(), param => this.CanDoAboutApp());
        }
        return _aboutAppCmd;
      }
    }

    public ICommand ExitAppCmd
    {
      get
      {
        if (_exitAppCmd == null)
        {
          _exitAppCmd = new RelayCommand(param => this.DoExitApp(), param => this.CanDoExitApp());
        }
        return _exitAppCmd;
      }
    }

    private bool CanDoHelpApp() { return true; }
    private void DoHelpApp()
    {
      // The file name is appended directly to BaseDirectory, which normally ends with a directory
      // separator.
      string appPath = AppDomain.CurrentDomain.BaseDirectory;
      // Process.Start with a file path opens the file in its associated program; a missing file
      // makes the call throw.
      System.Diagnostics.Process.Start(appPath + "MelrivoHelp.chm");
    }

    private bool CanDoAboutApp() { return true; }
    private void DoAboutApp()
    {
      _appCtrl.AppDlg.ShowDlgAbout();
    }

    private bool CanDoExitApp() { return true; }
    private void DoExitApp()
    {
      _appCtrl.RequestCloseApp();
    }

    private void Init()
    {
    }
  }
}
