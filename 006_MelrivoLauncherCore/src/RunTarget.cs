/*
 * Names what a run targets: unset, running an application rev, or resuming one.
 */
namespace Melrivo.Launcher.Core
{
    public enum RunTarget
    {
        NotSet,
        RunApplicationRev,
        ResumeExeApplicationRev
    }
}
