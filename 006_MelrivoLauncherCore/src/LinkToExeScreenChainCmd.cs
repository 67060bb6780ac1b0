/*
 * Link wrapping a screen chain command; unlike the other links, its public setter lets the command
 * be replaced later.
 */
using Melrivo.DataModel;

namespace Melrivo.Launcher.Core
{
    public class LinkToExeScreenChainCmd : LinkToModelBase
    {
        public LinkToExeScreenChainCmd(ExeScreenChainCmd exeScreenChainCmd)
        {
            ExeScreenChainCmd = exeScreenChainCmd;
        }

        public ExeScreenChainCmd ExeScreenChainCmd { get; set; }
    }
}
