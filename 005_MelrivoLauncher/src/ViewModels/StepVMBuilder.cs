/*
 * Turns the steps of an executed screen into a UI component tree. CreateStepsVM resolves each step
 * id of the screen through the execution results repository. It then adds one built component per
 * step, in id-list order, to a vertical stack panel named Steps. CreateStepVM_Editor wraps a
 * single given step in the same kind of panel. Both delegate component construction to the shared
 * common builder and pass it a link back to the step.
 */
using Melrivo.Launcher.Core;
using Melrivo.DataModel;
using MoellonToolkit.MVVMBase;
using MoellonToolkit.CommonDlgs.Impl.Components;
using MoellonToolkit.CommonDlgs.Defs;


namespace Melrivo.Launcher.ViewModels
{
    public class StepVMBuilder
    {
        private LauncherCore _prirevelRunnerCore;
        private CommonVMBuilder _commonVMBuilder;

        //--------------------------------
        public StepVMBuilder(LauncherCore prirevelRunnerCore, CommonVMBuilder commonVMBuilder)
        {
            _prirevelRunnerCore = prirevelRunnerCore;
            _commonVMBuilder = commonVMBuilder;
        }

        //--------------------------------
        public UIContainerBaseVM CreateStepsVM(Application application, ExeScreen exeScreen)
        {
            // The root stretches across the full width and aligns to the top, so the step
            // components stack downward from the top edge.
            UIStackPanelVM uiRootContainerVM = new UIStackPanelVM("Steps");

            // the description of the view is done inside the step definition
            uiRootContainerVM.Orientation = "Vertical";
            uiRootContainerVM.HorizontalAlignment = "Stretch";
            uiRootContainerVM.VerticalAlignment = "Top";

            foreach (string exeStepId in exeScreen.ListExeStepId)
            {
                ExeStep exeStep = _prirevelRunnerCore.PrirevelReposit.ExecResult.FindExeStepById(exeStepId);
                UIComponentBaseVM uiStepVM = CreateStepVM(application, exeStep);
                uiRootContainerVM.AddUIComponentVM(uiStepVM);
            }
            return uiRootContainerVM;
        }

        public UIContainerBaseVM CreateStepVM_Editor(Application application, ExeStep exeStep)
        {
            UIStackPanelVM uiRootContainerVM = new UIStackPanelVM("Steps");

            // the description of the view is done inside the step definition
            uiRootContainerVM.Orientation = "Vertical";
            uiRootContainerVM.HorizontalAlignment = "Stretch";
            uiRootContainerVM.VerticalAlignment = "Top";

            UIComponentBaseVM uiStepVM = CreateStepVM(application, exeStep);
            uiRootContainerVM.AddUIComponentVM(uiStepVM);

            return uiRootContainerVM;
        }

        //-------------------
        private UIComponentBaseVM CreateStepVM(Application application, ExeStep exeStep)
        {
            // The link ties the built components to this step. The builder returns its result
            // through the out parameter, which is passed straight back.
            LinkToModelBase link = new LinkToExeStep(exeStep);
            UIComponentBaseVM compVM;
            _commonVMBuilder.BuildUIComponentVM(application, exeStep.ExeUIContainer, link, out compVM);
            return compVM;
        }


    }
}
