/*
 * Abstract base for the dock and stack panels. It adds nothing to UIContainerBase.
 */
namespace Melrivo.DataModel
{
    public abstract class UIPanel : UIContainerBase
    {
        protected UIPanel()
        {
        }
    }
}
