/*
 * Runtime stack container with orientation, alignment and an ordered child list; both constructors
 * create the list, so AddComponent works after either.
 */
using System.Collections.Generic;

namespace Melrivo.DataModel
{
	public class ExeUIStackPanel : ExeUIContainerBase
	{
		public ExeUIStackPanel() { ListUIComponent = new List<ExeUIComponentBase>(); }

		public ExeUIStackPanel(string uiComponentId, string name, bool exportIt) : base(uiComponentId, name, exportIt)
		{
            ListUIComponent = new List<ExeUIComponentBase>();
		}

        /// <summary>
        /// Holds the enum's zero value until set, as do the two alignments.
        /// </summary>
        public UIOrientation Orientation { get; set; }
        public UIHorAlignement HorAlignement { get; set; }
        public UIVertAlignement VertAlignement { get; set; }

        public List<ExeUIComponentBase> ListUIComponent { get; private set; }

        public void AddComponent(ExeUIComponentBase component) { ListUIComponent.Add(component); }
    }
}
