/*
 * Wires together the editor's object graph. It creates the main window, the common dialog service
 * and the app dialog service, then builds the AppController and registers it with AppCtrlLocator.
 * Finally it gives the main window to both the controller and the dialog service. The window is
 * only attached here; it is shown later by StartApp.
 */
using MoellonToolkit.CommonDlgs.Defs;
using Melrivo.DataModel;
using Melrivo.Reposit.Contract;
using Melrivo.Editor.Views;
using MoellonToolkit.CommonDlgs.Impl;
using Melrivo.Editor;
using Melrivo.Editor.Controllers;
using Melrivo.Editor.Runner;

namespace Melrivo.Editor.Controllers
{
    public class AppCtrlBuilder
    {
        public static IAppController CreateAppCtrl(IPrirevelReposit prirevelReposit)
        {
            // Instanciate the base component (view)
            MainWindow mainWindow = new MainWindow();

            // The Dlg manager
            ICommonDlg commDlg = new CommonDlg();

            IAppDlg appDlg = new AppDlg();

            // The controller
            IAppController appCtrl = new AppController(prirevelReposit, commDlg, appDlg);
            AppCtrlLocator.Instance.SetAppController(appCtrl);


            appCtrl.SetMainWindow(mainWindow);

            appDlg.SetMainWindow(mainWindow);

            return appCtrl;
        }

    }
}
