/*
 * Backs the main window by supplying its title, a cursor value, the menu view model and the view
 * shown in the content area. The parameterless constructor takes the controller from
 * AppCtrlLocator, and Init then hands that same controller to the menu view model, so both send
 * close requests to one instance. The close command asks the controller to close the application.
 * IsWindowClosing reports when the controller's state has reached Closing.
 */
using Melrivo.Launcher.Controllers;
using MoellonToolkit.MVVMBase;
using System;

namespace Melrivo.Launcher.ViewModels
{
    public class MainWindowVM : ViewModelBase
    {
        #region Members and Properties
        private IAppController _appCtrl = null;

        // Window title
        private string _name;
        /// <summary>
        /// Init sets this once and nothing changes it afterwards, which is why there is no setter
        /// and no change notification.
        /// </summary>
        public string Name
        {
            get { return _name; }
        }


        // Cursor style
        private System.Windows.Input.Cursor _cursor;
        public System.Windows.Input.Cursor Cursor
        {
            get { return _cursor; }
            set
            {
                _cursor = value;
            }
        }

        // Specific Menu VM
        private AppMainMenuVM _appMainMenuVM;
        public AppMainMenuVM AppMainMenuVM
        {
            get { return _appMainMenuVM; }
        }


        // Specific to avoid looping after close window
        public bool IsWindowClosing
        {
            get
            {
                // Returns true once the controller is in Closing. The window can then skip
                // sending a new close request while the shutdown is already under way.
                if (_appCtrl.AppState == AppState.Closing)
                    return true;
                return false;
            }
        }

        // The active view
        private UCBaseVM _contentVM;
        public UCBaseVM ContentVM
        {
            get { return _contentVM; }
            set
            {
                // Change notification is raised only when a different view model is assigned, so
                // reassigning the current one does not refresh the content area.
                if (_contentVM != value)
                {
                    _contentVM = value;
                    RaisePropertyChanged(nameof(ContentVM));
                }
            }
        }

        #endregion

        #region Commands

        private System.Windows.Input.ICommand _requestCloseWindowCmd;
        public System.Windows.Input.ICommand RequestCloseWindowCmd
        {
            get
            {
                if (_requestCloseWindowCmd == null)
                {
                    _requestCloseWindowCmd = new RelayCommand((param) => DoRequestCloseWindowCmd(), (param) => CanDoRequestCloseWindowCmd());
                }
                return _requestCloseWindowCmd;
            }
        }

        #endregion

        #region Ctor
        public MainWindowVM()
        {
            // The controller is read from the locator instead of being passed in, so
            // AppCtrlLocator.AppCtrl must already be set when this view model is constructed.
            _appCtrl = AppCtrlLocator.AppCtrl;
            Init();
        }


        private bool CanDoRequestCloseWindowCmd()
        {
            return true;
        }
        private void DoRequestCloseWindowCmd()
        {
            // The window is not closed directly: the request goes to the controller, and its bool
            // result is not used here.
            _appCtrl.RequestCloseApp();
        }

        #endregion

        #region Public methods

        #endregion

        #region Private methods

        /// <summary>
        /// Init
        /// </summary>
        private void Init()
        {
            _name = "Melrivo Launcher - " + System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
            _appMainMenuVM = new AppMainMenuVM(_appCtrl);
        }

        #endregion

    }
}
