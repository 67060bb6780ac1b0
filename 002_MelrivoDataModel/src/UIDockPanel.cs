/*
 * Panel with five component slots: top, bottom, left, right and center. Each slot stays null until
 * assigned.
 */
namespace Melrivo.DataModel
{
    public class UIDockPanel : UIPanel
    {
        public UIComponentBase UIComponentTop { get; set; }

        public UIComponentBase UIComponentBottom { get; set; }

        public UIComponentBase UIComponentLeft { get; set; }

        public UIComponentBase UIComponentRight { get; set; }

        public UIComponentBase UIComponentCenter { get; set; }

        public UIDockPanel()
        {
           
        }
    }
}
