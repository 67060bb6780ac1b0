/*
 * Concrete, not abstract, base for runtime containers that adds no members.
 */
namespace Melrivo.DataModel
{
	public class ExeUIContainerBase : ExeUIComponentBase
	{
		public ExeUIContainerBase() { }

		public ExeUIContainerBase(string uiComponentId, string name, bool exportIt) : base(uiComponentId, name, exportIt) { }
	}
}
