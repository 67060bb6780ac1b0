/*
 * Shows the About dialog modally, owned by the main window. ShowDlgAbout blocks until the dialog
 * closes and then returns the view model's result. The view model's close request is routed to
 * CloseDlgAbout.
 */
using System.Windows;


using MoellonToolkit.CommonDlgs.Defs;

using Melrivo.UI.common;
using Melrivo.UI.common.Views;
using Melrivo.UI.common.ViewModels;

using static Melrivo.DataModel.DataModelDef;

namespace Melrivo.Launcher.Controllers
{
    public class AppDlg : IAppDlg
    {
        private Window _mainWindow;
        private DlgAbout _dlgAbout;
        public void SetMainWindow(Window mainWindow)
        {
            _mainWindow = mainWindow;
        }

        //*****************************
        //      DLG ABOUT
        //***************************
        public CommonDlgResult ShowDlgAbout()
        {
            DlgAboutVM dlgAboutVM = new DlgAboutVM(MelrivoSoftware.Runner);
            dlgAboutVM.DoCloseView = () => CloseDlgAbout();
            _dlgAbout = new DlgAbout();
            _dlgAbout.Owner = _mainWindow;
            _dlgAbout.DataContext = dlgAboutVM;
            _dlgAbout.ShowDialog();
            return dlgAboutVM.DlgResult;
        }
        public bool CloseDlgAbout()
        {
            if (_dlgAbout == null)
                return false;

            // Dispatcher.Invoke runs the close on the dialog's thread. The field is then cleared,
            // so a second call returns false.
            _dlgAbout.Dispatcher.Invoke(() => _dlgAbout.Close());
            _dlgAbout = null;
            return true;
        }
    }
}
