/*
 * Builds the main window, the dialog services and the controller. It registers the controller in
 * AppCtrlLocator and then gives the window to both the controller and AppDlg.
 */
using System.Windows;

using Melrivo.Launcher.Views;

using Melrivo.Reposit.Contract;

using MoellonToolkit.CommonDlgs.Impl;

namespace Melrivo.Launcher.Controllers
{
    public class AppCtrlBuilder
    {
        public static IAppController CreateAppCtrl(IPrirevelReposit prirevelReposit) // Changeable
        {
            MainWindow mainWindow = new MainWindow();

            MoellonToolkit.CommonDlgs.Defs.ICommonDlg commonDlg = new CommonDlg();
            IAppDlg appDlg = new AppDlg();

            IAppController appCtrl = new AppController(prirevelReposit, commonDlg, appDlg);
            // The controller's constructor has already run, so nothing during its construction can
            // reach it through the locator.
            AppCtrlLocator.Instance.SetAppController(appCtrl);
            appCtrl.SetMainWindow(mainWindow);

            appDlg.SetMainWindow(mainWindow);

            return appCtrl;
        }
    }
}
