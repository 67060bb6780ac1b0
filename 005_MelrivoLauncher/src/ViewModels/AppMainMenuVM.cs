/*
 * Exposes the main menu's Help, About and Exit commands to the view. Each command is built as a
 * RelayCommand the first time its property is read and is then cached in its field. About and Exit
 * forward to the controller passed into the constructor: About opens the controller's about dialog
 * and Exit sends it a close request. Help starts a process on a help file in the application's
 * base folder. Every can-execute check here returns true, so none of the three commands is ever
 * disabled.
 */
using Melrivo.DataModel;
using Melrivo.Launcher.Controllers;
using MoellonToolkit.MVVMBase;

namespace Melrivo.Launcher.ViewModels
{
    /// <summary>
    /// Menu VM, bind to view for management
    /// </summary>
    public class AppMainMenuVM : ViewModelBase
    {
        #region Members and Properties

        // AppController
        private IAppController _appCtrl = null;
        #endregion

        #region Commands

        private System.Windows.Input.ICommand _exitAppCmd;
        private System.Windows.Input.ICommand _helpAppCmd;
        private System.Windows.Input.ICommand _aboutAppCmd;


        #endregion

        #region Ctor
        /// <summary>
        /// The controller is kept for the life of the view model, and the About and Exit commands
        /// call through it, so it must be non-null by the time either runs.
        /// </summary>
        public AppMainMenuVM(IAppController appCtrl)
        {
            _appCtrl = appCtrl;
            Init();
        }

        #endregion

        #region Public methods
        public System.Windows.Input.ICommand HelpAppCmd
        {
            get
            {
                if (_helpAppCmd == null)
                {
                    // The Help command is always enabled.
                    _helpAppCmd = new RelayCommand((param) => DoHelpApp(), (param) => CanDoHelpApp());
                }
                return _helpAppCmd;
            }
        }

        public System.Windows.Input.ICommand AboutAppCmd
        {
            get
            {
                if (_aboutAppCmd == null)
                {
                    _aboutAppCmd = new RelayCommand((param) => DoAboutApp(), (param) => CanDoAboutApp());
                }
                return _aboutAppCmd;
            }
        }

        public System.Windows.Input.ICommand ExitAppCmd
        {
            get
            {
                if (_exitAppCmd == null)
                {
                    _exitAppCmd = new RelayCommand((param) => DoExitApp(), (param) => CanDoExitApp());
                }
                return _exitAppCmd;
            }
        }

        private bool CanDoHelpApp()
        {
            return true;
        }
        /// <summary>
        /// The Process object returned by Process.Start is not kept, so the menu neither waits for
        /// nor tracks the help window it opens.
        /// </summary>
        private void DoHelpApp()
        {
            // Opens the help file beside the executable, as the editor does.
            System.Diagnostics.Process.Start(System.AppDomain.CurrentDomain.BaseDirectory + "MelrivoHelp.chm");
        }
        private bool CanDoAboutApp()
        {
            return true;
        }
        private void DoAboutApp()
        {
            // The CommonDlgResult returned by ShowDlgAbout is discarded, and the menu does nothing
            // further with it.
            _appCtrl.AppDlg.ShowDlgAbout();
        }
        private bool CanDoExitApp()
        {
            return true;
        }
        private void DoExitApp()
        {
            // The bool returned by RequestCloseApp is ignored, so whether the application actually
            // closes is left entirely to the controller.
            _appCtrl.RequestCloseApp();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Init
        /// </summary>
        private void Init()
        {
            return;
        }
        #endregion
    }
}
