/*
 * Base for all stage contexts; stores the stage, which remains settable later.
 */
namespace Melrivo.Launcher.Core
{
    public abstract class RunStageCtxBase
    {
        public RunStageCtxBase(RunStage runStage)
        {
            Stage = runStage;
        }

        public RunStage Stage { get; set; }
    }
}
