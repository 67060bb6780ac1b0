/*
 * Two enums naming the answers a dialog box can return and the kinds of dialog shown.
 */
namespace Melrivo.Launcher.Core
{
    public enum DialogBoxResult
    {
        YesOk,
        No,
        Close,
        Cancel
    }

    public enum DialogBoxType
    {
        InternalFatalError,
        ErrorNoPreviousScreenExists,
        AbortRequestExeApplicationRev,
        PauseRequestExeApplicationRev
    }
}
