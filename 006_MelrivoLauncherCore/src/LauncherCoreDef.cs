/*
 * Enums for LauncherCore: error codes passed as strings to ErrorRunner, and whether a screen is
 * shown as a fresh run or a replay.
 */
namespace Melrivo.Launcher.Core
{
	public class LauncherCoreDef
	{

		public enum ErrorCore
		{
			ApplicationRevExpected,
			ExeApplicationRevExpected,
			RunTargetNotSet,
			NoPreviousScreenPresent,
			ScreenChainCmdTypeNotImplemented
		}

		public enum RunExecScreenType
		{
			Run,
			Replay
		}
	}
}
