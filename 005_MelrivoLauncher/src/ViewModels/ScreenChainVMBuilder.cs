/*
 * Turns an ExeScreenChain into a panel view model holding one button per chain command. Only
 * stack-panel containers are handled, and any other container type yields null. Every button fires
 * the callback supplied at construction.
 */
using System;

using Melrivo.Reposit.Contract;
using Melrivo.DataModel;

using Melrivo.Launcher.Controllers;
using Melrivo.Launcher.Core;

namespace Melrivo.Launcher.ViewModels
{
    public class ScreenChainVMBuilder
    {
        private CommonVMBuilder _commonVMBuilder;
        public ScreenChainVMBuilder(Action<ExeUIButton, LinkToModelBase> actionUIButtonIsFired, CommonVMBuilder commonVMBuilder)
        {
            ActionUIButtonIsFired = actionUIButtonIsFired;
            _commonVMBuilder = commonVMBuilder;
        }

        /// <summary>
        /// Each button copies this delegate when it is built. Changing the property later does not
        /// affect buttons that already exist.
        /// </summary>
        public Action<ExeUIButton, LinkToModelBase> ActionUIButtonIsFired { get; set; }

        public UIContainerBaseVM CreateScreenChainVM(ExeScreenChain exeScreenChain)
        {
            UIContainerBaseVM screenChainVM = null;
            // A container of any other type skips button creation and returns null.
            if (exeScreenChain.ExeUIContainer is ExeUIStackPanel)
            {
                ExeUIStackPanel uIStackPanel = (ExeUIStackPanel)exeScreenChain.ExeUIContainer;
                screenChainVM = new UIStackPanelVM(uIStackPanel.Name);
                // Every orientation other than Horizontal becomes Vertical.
                if (uIStackPanel.Orientation == UIOrientation.Horizontal)
                    (screenChainVM as UIStackPanelVM).Orientation = "Horizontal";
                else
                    (screenChainVM as UIStackPanelVM).Orientation = "Vertical";

                CreateAllScreenChainCmdVM((screenChainVM as UIStackPanelVM), exeScreenChain);
            }

            return screenChainVM;
        }

        private void CreateAllScreenChainCmdVM(UIStackPanelVM screenChainVM, ExeScreenChain exeScreenChain)
        {
            foreach (ExeScreenChainCmd screenChainCmd in exeScreenChain.ListExeScreenChainCmd)
            {
                // The button id joins the chain Id and the command type. For example, a chain with
                // Id 12 gives ids made of 12, a dash and the type name.
                ExeUIButton uIButton = new ExeUIButton(exeScreenChain.Id + "-" + screenChainCmd.ScreenChainCmdType.ToString(), screenChainCmd.ScreenChainCmdType.ToString(), false);
                LinkToExeScreenChainCmd linkToExeScreenChainCmd = new LinkToExeScreenChainCmd(screenChainCmd);
                UIButtonVM buttonVM = new UIButtonVM(screenChainCmd.TextCode, uIButton, linkToExeScreenChainCmd);
                buttonVM.Text = screenChainCmd.TextCode;
                // Every chain button gets a fixed 70 by 30 size, whatever its text.
                buttonVM.Width = 70;
                buttonVM.Height = 30;
                buttonVM.ActionButtonFire = ActionUIButtonIsFired;
                screenChainVM.AddUIComponentVM(buttonVM);
            }
        }


    }
}
