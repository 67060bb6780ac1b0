/*
 * Runtime label carrying its Text, which is null until set.
 */
namespace Melrivo.DataModel
{
	public class ExeUILabel : ExeUIFinalComponentBase
	{
        public ExeUILabel() { }

        public ExeUILabel(string uiComponentId, string name, bool exportIt) : base(uiComponentId, name, exportIt) { }

        public string Text { get; set; }
	}
}
