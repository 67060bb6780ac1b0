using Melrivo.DataModel;
using Melrivo.Launcher.Core;
using Melrivo.Launcher.Views;
using Melrivo.Reposit.Contract;
using MoellonToolkit.CommonDlgs.Defs;
using MoellonToolkit.MVVMBase;

namespace Melrivo.Launcher.Controllers
{
    /// <summary>
    /// Enumération des vues de l'application
    /// </summary>
    public enum ViewDef
    {
        /// <summary>
        /// Names the views that ShowView, CloseView, CreateVM and GetVM accept.
        /// </summary>
        Main,
        StartRunApplication
    }

    /// <summary>
    /// Contrôleur de haut niveau de l'application
    /// </summary>
    public interface IAppController
    {
        /// <summary>
        /// Indicateur de l'état de l'application
        /// </summary>
        AppState AppState { get; }

        /// <summary>
        /// Gestion des résultat d'exécution
        /// </summary>
        IPrirevelReposit PrirevelReposit { get; }

        /// <summary>
        /// Gestion des boites de dialogues
        /// </summary>
        ICommonDlg CommonDlg { get; }

        /// <summary>
        /// Gestion des boites de dialogues propre à l'application
        /// </summary>
        IAppDlg AppDlg { get; }

        /// <summary>
        /// Moteur d'exécution des applications
        /// </summary>
        LauncherCore RunnerCore { get; }





        // Methods


        /// <summary>
        /// Assigner la MainWindow de l'application
        /// </summary>
        /// <param name="mainWindow"></param>
        void SetMainWindow(MainWindow mainWindow);

        /// <summary>
        /// Start the App Controller
        /// </summary>
        /// <returns></returns>
        bool StartApp();


        /// <summary>
        /// Demander la fermeture de l'application
        /// </summary>
        /// <returns></returns>
        bool RequestCloseApp();




        /// <summary>
        /// Afficher une vue
        /// </summary>
        /// <param name="viewName"></param>
        /// <returns></returns>
        ViewModelBase ShowView(ViewDef viewName);

        /// <summary>
        /// Fermer une vue affichée
        /// </summary>
        /// <param name="viewName"></param>
        /// <returns></returns>
        bool CloseView(ViewDef viewName);


        // Get and manage ViewModel
        ViewModelBase CreateVM(ViewDef viewName);
        /// <summary>
        /// GetVM is declared next to CreateVM and ShowView, which take the same view names.
        /// </summary>
        ViewModelBase GetVM(ViewDef viewName);


        /// <summary>
        /// Called by the start screen after the run parameters have been saved, and before the
        /// StartRunApplication view is shown.
        /// </summary>
        void SetApplicationRevToExecute(ApplicationRev applicationRev, ExeApplicationRevParams exeParams);
        /// <summary>
        /// Called by the start screen with the selected paused run, just before the
        /// StartRunApplication view is shown.
        /// </summary>
        void SetExeApplicationRevToResume(ExeApplicationRev exeApplicationRev, ExeApplicationRevParams exeParams);
        /// <summary>
        /// The start screen passes the full target path built from the folder dialog. It ignores
        /// the boolean result.
        /// </summary>
        bool ExportExecResult(ExecResultExportType type, string pathName, Melrivo.DataModel.Application application, ApplicationRev applicationRev, ExeApplicationRev exeApplicationRev);
    }
}
