/*
 * Read-only row for one screen chain command. Its type name and text code are copied once at
 * construction, and it raises no change notices, so later edits to the command do not show here.
 */
using Melrivo.DataModel;
using Melrivo.Editor.Core;
using MoellonToolkit.MVVMBase;

namespace Melrivo.Editor.ViewModels
{
    public class ScreenChainCmdInListVM
    {
        public ScreenChainCmdInListVM(ScreenChainCmd screenChainCmd)
        {
            ScreenChainCmd = screenChainCmd;
            ScreenChainCmdType = screenChainCmd.ScreenChainCmdType.ToString();
            TextCode = screenChainCmd.TextCode;
        }

        public ScreenChainCmd ScreenChainCmd
        {
            get;
            private set;
        }

        public string ScreenChainCmdType
        {
            get;
            private set;
        }

        public string TextCode
        {
            get;
            private set;
        }
    }
}
