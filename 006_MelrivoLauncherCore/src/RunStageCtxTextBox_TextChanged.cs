/*
 * Context for a text box edit, with its stage fixed to TextBox_TextChanged; it carries the step,
 * the box and the entered text.
 */
using Melrivo.DataModel;

namespace Melrivo.Launcher.Core
{
    public class RunStageCtxTextBox_TextChanged : RunStageCtxBase
    {
        public RunStageCtxTextBox_TextChanged(ExeStep exeStep, ExeUITextBox exeUITextBox, string text)
            : base(RunStage.TextBox_TextChanged)
        {
            ExeStep = exeStep;
            ExeUITextBox = exeUITextBox;
            Text = text;
        }

        public ExeStep ExeStep { get; set; }
        public ExeUITextBox ExeUITextBox { get; set; }
        public string Text { get; set; }
    }
}
