// Stand-in for MoellonToolkit: written from its callers in this repository.
namespace MoellonToolkit.MVVMBase
{
    /// <summary>
    /// Life of a program, as its controller reports it to the main window.
    /// </summary>
    public enum AppState
    {
        DoNotExist,
        StillRunning,
        Closing
    }
}
