/*
 * Runtime radio button with text, checked state and group name; ExeActionRadioButtonChecked copies
 * its IsChecked when built.
 */
namespace Melrivo.DataModel
{
	public class ExeUIRadioButton : ExeUIFinalComponentBase
	{
		public ExeUIRadioButton() { }

		public ExeUIRadioButton(string uiRadioButtonId, string name, bool exportIt) : base(uiRadioButtonId, name, exportIt) { }

		public string Text { get; set; }

		public bool IsChecked { get; set; }

		public string GroupName { get; set; }
	}
}
