/*
 * Context for a combo box selection, with its stage fixed to ComboBox_ItemSelected; it carries the
 * step, the combo box and the selected data table row.
 */
using Melrivo.DataModel;

namespace Melrivo.Launcher.Core
{
    public class RunStageCtxComboBox_ItemSelected : RunStageCtxBase
    {
        public RunStageCtxComboBox_ItemSelected(ExeStep exeStep, ExeUIComboBox exeUIComboBox, ExeDataTableRow exeRow)
            : base(RunStage.ComboBox_ItemSelected)
        {
            ExeStep = exeStep;
            ExeUIComboBox = exeUIComboBox;
            ExeDataTableRow = exeRow;
        }

        public ExeStep ExeStep { get; set; }
        public ExeUIComboBox ExeUIComboBox { get; set; }
        public ExeDataTableRow ExeDataTableRow { get; set; }
    }
}
