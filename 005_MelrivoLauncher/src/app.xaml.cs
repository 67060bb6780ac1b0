/*
 * Application entry point. The constructor hooks unhandled UI-thread exceptions, switches to
 * explicit shutdown, logs the version and builds the controller. Because of that, AppCtrlLocator
 * already holds the controller when OnStartup calls StartApp.
 */
using System;
using System.Reflection;
using System.Windows;


using NLog;


using Melrivo;
using Melrivo.UI.common;
using Melrivo.Reposit.Contract;
using Melrivo.Core.Common.DEV;

using Melrivo.Launcher.Controllers;




namespace Melrivo.Launcher
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public App()
        {
            Current.DispatcherUnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(App_DispatcherUnhandledException);   // Pour avoir les ex
            // Closing the main window no longer ends the process. Only explicit Shutdown calls do,
            // such as the one in RequestCloseApp or the one in the exception handler.
            Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;

            logger.Info(""); // Ligne vide
            logger.Info("---->Application Runner starts, vers. " + Assembly.GetEntryAssembly().GetName().Version);
            InitCtrl();

        }
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            AppCtrlLocator.AppCtrl.StartApp();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            logger.Info("Exit the application normaly.");
        }

        /// <summary>
        /// Logs the error, tells the user, shuts down with exit code -1, and marks the exception
        /// handled so the dispatcher does not rethrow it.
        /// </summary>
        private void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            logger.Error(e.Exception.Message);
            logger.Error(e.Exception.StackTrace);
            System.Windows.MessageBox.Show("Fatal Error, " + e.Exception.Message);

            if (Application.Current != null)
                Application.Current.Shutdown(-1);

            e.Handled = true;
        }
        private void InitCtrl()
        {
            // The bootstrap is rooted at the user's roaming application data folder, and Start
            // hands back the repository.
            AppBootstrap appBootstrap = new AppBootstrap(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
            IPrirevelReposit prirevelReposit;
            appBootstrap.Start(out prirevelReposit);

            IAppController appController = AppCtrlBuilder.CreateAppCtrl(prirevelReposit);
            // Sample content is added only when the bootstrap has just created a new repository,
            // so an existing repository is left alone.
            if (appBootstrap.RepositoryCreated)
            {
                logger.Info("DEBUG!! Put some data into the repository");
                DEVContentBuilder devContentBuilder = new DEVContentBuilder(appController.PrirevelReposit);
                devContentBuilder.CreateContent();
            }
        }
    }
}
