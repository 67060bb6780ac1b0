/*
 * Context for a fired screen chain command, with its stage fixed to ScreenChainCmdFired; it
 * carries the link to the command that was fired.
 */
namespace Melrivo.Launcher.Core
{
    public class RunStageCtxLinkToExeScreenChainCmd : RunStageCtxBase
    {
        public RunStageCtxLinkToExeScreenChainCmd(LinkToExeScreenChainCmd screenChainCmd)
            : base(RunStage.ScreenChainCmdFired)
        {
            LinkToExeScreenChainCmd = screenChainCmd;
        }

        public LinkToExeScreenChainCmd LinkToExeScreenChainCmd { get; set; }
    }
}
