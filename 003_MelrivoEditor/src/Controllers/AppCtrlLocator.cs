/*
 * Holds the single IAppController for the whole process. The static instance is created eagerly,
 * and the private constructor prevents any other instances. AppCtrl returns null until
 * SetAppController is called, and each later call replaces the stored controller.
 */
using System.ComponentModel.Design;
using Melrivo.Editor.Controllers;

namespace Melrivo.Editor.Controllers
{
    public class AppCtrlLocator
    {
        static AppCtrlLocator _instance = new AppCtrlLocator();

        IAppController _ctrl;

        public static AppCtrlLocator Instance
        {
            get
            {
                return _instance;
            }
        }

        public static IAppController AppCtrl
        {
            get
            {
                return _instance._ctrl;
            }
        }



        private AppCtrlLocator()
        {
        }

        public void SetAppController(IAppController ctrl)
        {
            this._ctrl = ctrl;
        }

    }
}
