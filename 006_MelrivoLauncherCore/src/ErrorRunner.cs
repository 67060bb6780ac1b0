/*
 * An error carrying a code and optional parameter; LauncherCore builds it from ErrorCore names
 * turned into strings.
 */
using Melrivo.DataModel;

namespace Melrivo.Launcher.Core
{
	public class ErrorRunner
		: ErrorBase
	{
		public ErrorRunner(string code) : base(code) { }
		public ErrorRunner(string code, string param) : base(code, param) { }


	}
}
