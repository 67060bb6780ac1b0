/*
 * Starts the WPF editor. The App constructor hooks a handler for unhandled dispatcher exceptions
 * and switches to explicit shutdown. It logs the entry assembly version and builds the controller
 * graph through InitCtrl before any window is shown. InitCtrl runs the bootstrap against the
 * user's application-data folder to get the repository and passes it to AppCtrlBuilder. Only when
 * the bootstrap reports a newly created repository does it fill that repository through DEVLoader.
 * OnStartup then starts the located controller, which works only because InitCtrl has already
 * registered it. LanguageCodeInListVM is a small list-row view model that pairs a language code
 * with a display string.
 */
using NLog;
using Melrivo.UI.common;
using Melrivo.Reposit.Contract;
using System.Windows.Threading;
using Melrivo.Editor.Controllers;


using System;
using System.Reflection;
using System.Windows;
using System.ComponentModel;

namespace Melrivo.Editor
{
    public class LanguageCodeInListVM : ViewModels.ContentBaseVM
    {
        public LanguageCodeInListVM(DataModel.LanguageCode languageCode)
        {
            this.LanguageCode = languageCode;
            // The display text joins code and name with a single space, so code "nl" and name
            // "Dutch" give "nl Dutch".
            CodeName = languageCode.Code + " " + languageCode.Name;
        }

        public DataModel.LanguageCode LanguageCode { get; private set; }
        public String CodeName { get; private set; }

    }


    /// <summary>
    /// App entry point
    /// </summary>
    public partial class App : Application
    {


        private static Logger logger = LogManager.GetCurrentClassLogger();


        public App()
        {
            Application.Current.DispatcherUnhandledException += App_DispatcherUnhandledException;
            // With explicit shutdown, closing windows does not end the process. It ends only
            // through Shutdown calls, such as the ones in the exception handler below or in
            // AppController.RequestCloseApp.
            Application.Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;
            logger.Info("");
            logger.Info("---->Application Editor starts, vers. " + Assembly.GetEntryAssembly().GetName().Version);
            // The controller must exist before OnStartup runs, because OnStartup reads it back
            // from AppCtrlLocator.AppCtrl.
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
        /// Handle all unhandled exceptions.
        /// </summary>
        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            logger.Error(e.Exception.Message);
            logger.Error(e.Exception.StackTrace);
            // Any unhandled dispatcher exception is treated as fatal. After logging and the
            // message box, the app shuts down with exit code -1, and marking the exception handled
            // stops WPF's default crash handling.
            MessageBox.Show("Fatal Error, " + e.Exception.Message);
            if (Application.Current != null) Application.Current.Shutdown(-1);
            e.Handled = true;
        }


        #region 062-CONTROLLER



        void InitCtrl()
        {

            var boot = new AppBootstrap(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
            IPrirevelReposit prirevelRepo;
            // The bootstrap hands out the repository through the out parameter, and everything
            // built next depends on it.
            boot.Start(out prirevelRepo);

            var appCtrl = AppCtrlBuilder.CreateAppCtrl(prirevelRepo);

            // This flag limits seeding to the first run that creates the repository, so existing
            // data is not filled again.
            if (boot.RepositoryCreated)
            {
                logger.Info("DEBUG!! Put some data into the repository");
                Melrivo.Editor.DEV.DEVLoader devLoader = new DEV.DEVLoader(appCtrl);
                devLoader.CreateContent();
            }


        }

        #endregion 062-CONTROLLER



    }
}
