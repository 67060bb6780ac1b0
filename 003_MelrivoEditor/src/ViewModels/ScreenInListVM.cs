/*
 * Row model for a screen list. It pairs a screen with its ScreenInAppRev link to the application.
 * Position comes from the link's Order, and Name comes from the screen.
 */
using Melrivo.DataModel;
using Melrivo.Editor.Controllers;
using Melrivo.Editor.Core;
using MoellonToolkit.CommonDlgs.Defs;
using MoellonToolkit.CommonDlgs.Impl.Components;
using MoellonToolkit.MVVMBase;

namespace Melrivo.Editor.ViewModels
{
    public class ScreenInListVM : ContentBaseVM
    {
        private ScreenInAppRev _screenInAppRev;
        private Screen _screen;
        public ScreenInListVM(ScreenInAppRev screenInAppRev, Screen screen)
        {
            _screenInAppRev = screenInAppRev;
            _screen = screen;
        }

        public ScreenInAppRev ScreenInAppRev
        {
            get { return _screenInAppRev; }
        }

        public Screen Screen
        {
            get { return _screen; }
        }

        public int Position
        { get { return _screenInAppRev.Order; } }

        public string Name
        { get { return _screen.Name; } }

        /// <summary>
        /// Always reports "Y"; no state is consulted.
        /// </summary>
        public string Active
        { get { return "Y"; } }

    }

}
