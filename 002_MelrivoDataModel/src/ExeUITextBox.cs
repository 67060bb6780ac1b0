/*
 * Runtime text box whose Text is what ExeActionTextBoxInput copies when it records input.
 */
namespace Melrivo.DataModel
{
    public class ExeUITextBox : ExeUIFinalComponentBase
    {
		public ExeUITextBox() { }

		public ExeUITextBox(string uiComponentId, string name, bool exportIt) : base(uiComponentId, name, exportIt) { }

		public string Text { get; set; }
    }
}
