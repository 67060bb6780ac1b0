/*
 * Two runtime layout containers: a dock panel with a child slot per side plus center, and a
 * two-column single-line grid with left and right slots.
 */
namespace Melrivo.DataModel
{
    public class ExeUIDockPanel : ExeUIContainerBase
    {
        public ExeUIDockPanel() { }

        public ExeUIDockPanel(string uiComponentId, string name, bool exportIt) : base(uiComponentId, name, exportIt) { }

        /// <summary>
        /// Each slot may hold any runtime component, container or leaf, and an unset slot is null.
        /// </summary>
        public ExeUIComponentBase UIComponentTop { get; set; }
        public ExeUIComponentBase UIComponentBottom { get; set; }
        public ExeUIComponentBase UIComponentLeft { get; set; }
        public ExeUIComponentBase UIComponentRight { get; set; }
        public ExeUIComponentBase UIComponentCenter { get; set; }
    }

    public class ExeUIGrid2Col1Line : ExeUIContainerBase
    {
        public ExeUIGrid2Col1Line() { }

        public ExeUIGrid2Col1Line(string uiComponentId, string name, bool exportIt) : base(uiComponentId, name, exportIt) { }

        /// <summary>
        /// Same slot rule as the dock panel.
        /// </summary>
        public ExeUIComponentBase UIComponentLeft { get; set; }
        public ExeUIComponentBase UIComponentRight { get; set; }
    }
}
