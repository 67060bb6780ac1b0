/*
 * Abstract runtime UI component recording the design-time component Id, a name and an export flag;
 * its own Id is assigned separately.
 */
namespace Melrivo.DataModel
{
    public abstract class ExeUIComponentBase
    {
		public ExeUIComponentBase() { }

		public ExeUIComponentBase(string uiComponentId, string name, bool exportIt)
		{
			UIComponentId = uiComponentId;
			Name = name;
			ExportIt = exportIt;
		}

		public string Id { get; set; }

		public string UIComponentId { get; set; }
		
		public string Name { get; set; }
		
		public bool ExportIt { get; set; }
    }
}
