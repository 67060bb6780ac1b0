/*
 * Design-time grid of two columns in one line, with left and right child slots.
 */
namespace Melrivo.DataModel
{
    public class UIGrid2Col1Line : UIContainerBase
    {
        public UIGrid2Col1Line() { }
        public UIComponentBase UIComponentLeft { get; set; }
        public UIComponentBase UIComponentRight { get; set; }
    }
}
