/*
 * Abstract base for runtime leaf components such as labels, text boxes and buttons.
 */
namespace Melrivo.DataModel
{
	public abstract class ExeUIFinalComponentBase : ExeUIComponentBase
	{
        public ExeUIFinalComponentBase() { }

        public ExeUIFinalComponentBase(string uiComponentId, string name, bool exportIt) : base(uiComponentId, name, exportIt) { }
	}
}
