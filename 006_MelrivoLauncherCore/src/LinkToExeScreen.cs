/*
 * Link wrapping an ExeScreen, set once in the constructor because the setter is private.
 */
using Melrivo.DataModel;

namespace Melrivo.Launcher.Core
{
    public class LinkToExeScreen : LinkToModelBase
    {
        public LinkToExeScreen(ExeScreen exeScreen)
        {
            ExeScreen = exeScreen;
        }

        public ExeScreen ExeScreen { get; private set; }
    }
}
