/*
 * Context for a radio button change, with its stage fixed to RadioButton_Checked; it carries the
 * step, the button and its new checked state.
 */
using Melrivo.DataModel;

namespace Melrivo.Launcher.Core
{
    public class RunStageCtxRadioButton_Checked : RunStageCtxBase
    {
        public RunStageCtxRadioButton_Checked(ExeStep exeStep, ExeUIRadioButton exeUIRadioButton, bool isChecked)
            : base(RunStage.RadioButton_Checked)
        {
            ExeStep = exeStep;
            ExeUIRadioButton = exeUIRadioButton;
            IsChecked = isChecked;
        }

        public ExeStep ExeStep { get; set; }
        public ExeUIRadioButton ExeUIRadioButton { get; set; }
        public bool IsChecked { get; set; }
    }
}
