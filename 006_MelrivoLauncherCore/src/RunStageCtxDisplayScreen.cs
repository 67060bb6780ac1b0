/*
 * Context for displaying a screen, with its stage fixed to DisplayScreen; it carries the
 * application, the screen and a screen type.
 */
using Melrivo.DataModel;

namespace Melrivo.Launcher.Core
{
    public class RunStageCtxDisplayScreen : RunStageCtxBase
    {
        public RunStageCtxDisplayScreen(Application application, ScreenInAppRev screenInAppRev, LauncherCoreDef.RunExecScreenType runExecScreenType)
            : base(RunStage.DisplayScreen)
        {
            Application = application;
            ScreenInAppRev = screenInAppRev;
            // The property shares the parameter's name, so this. is needed to assign it.
            this.runExecScreenType = runExecScreenType;
        }

        public Application Application { get; set; }
        public ScreenInAppRev ScreenInAppRev { get; set; }
        public LauncherCoreDef.RunExecScreenType runExecScreenType { get; set; }
    }
}
