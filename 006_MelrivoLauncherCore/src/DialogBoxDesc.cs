/*
 * Describes a dialog to show and carries the user's answer back in Result.
 */
namespace Melrivo.Launcher.Core
{
	public class DialogBoxDesc
	{
		public DialogBoxType DialogBoxType { get; set; }
		public string Title { get; set; }
		public string Text { get; set; }
		public DialogBoxResult Result { get; set; }
	}
}
