/*
 * Lists the stages a launcher run passes through, from start and screen selection to abort, pause
 * and end, plus stages for control events.
 */
namespace Melrivo.Launcher.Core
{
    public enum RunStage
    {
        Ready,
        InternalError,
        SetApplicationToExecuteAndStartRun,
        StartExeApplicationRev,
        StartResumeExeApplicationRev,
        SelectFirstScreen,
        SelectNextScreen,
        SelectPrevScreen,
        SelectGotoScreen,
        /// <summary>
        /// DisplayScreen and ScreenChainCmdFired are fixed by dedicated context classes; other
        /// stages are passed to RunStageCtx.
        /// </summary>
        DisplayScreen,
        ScreenChainCmdFired,
        EndsExeApplicationRev,
        AbortProcess,
        AbortProcessConfirmed,
        AbortProcessCancelled,
        PauseProcess,
        PauseProcessConfirmed,
        PauseProcessCancelled,
        EndProcess,
        NoMoreStageForNow,
        StopRun,

        //
        // What happens when actions executed or used in their normal cycle
        //

        ComboBox_ItemSelected,
        TextBox_TextChanged,
        RadioButton_Checked
    }
}
