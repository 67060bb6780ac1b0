using MoellonToolkit.CommonDlgs.Defs;
using System.Windows;

namespace Melrivo.Launcher.Controllers
{
    /// <summary>
    /// Proprietés spécifiques à l'application
    /// </summary>
    public interface IAppDlg
    {
        /// <summary>
        /// The window is passed in so the dialogs declared below can be tied to it.
        /// </summary>
        void SetMainWindow(Window mainWindow);

        /// <summary>
        /// Afficher la dialogue d'info à propos de l'application
        /// </summary>
        /// <returns></returns>
        CommonDlgResult ShowDlgAbout();

        /// <summary>
        /// Fermer la dialogue d'info à propos de l'application
        /// </summary>
        /// <returns></returns>
        bool CloseDlgAbout();
    }
}
