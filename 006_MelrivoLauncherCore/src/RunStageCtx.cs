/*
 * General stage context that takes any stage and, optionally, an error; the one-argument
 * constructor leaves Error null.
 */
namespace Melrivo.Launcher.Core
{
    public class RunStageCtx : RunStageCtxBase
    {
        public RunStageCtx(RunStage runStage)
         : base(runStage)
        {
        }

        public RunStageCtx(RunStage runStage, ErrorRunner error)
            :base(runStage)
        {
            Error = error;
        }

        public ErrorRunner Error { get; set; }
    }
}
