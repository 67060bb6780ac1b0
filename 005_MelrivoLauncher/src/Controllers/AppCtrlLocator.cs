/*
 * Process-wide singleton that holds the single app controller. AppCtrl stays null until
 * SetAppController is called.
 */
namespace Melrivo.Launcher.Controllers
{
    public class AppCtrlLocator
    {
        private static AppCtrlLocator _instance = new AppCtrlLocator();
        private IAppController _ctrl;
        private AppCtrlLocator() { }
        public static AppCtrlLocator Instance { get { return _instance; } }
        public static IAppController AppCtrl { get { return _instance._ctrl; } }

        public void SetAppController(IAppController ctrl)
        {
            _ctrl = ctrl;
        }
    }
}
