/*
 * Abstract base for components that hold others, with a protected constructor.
 */
namespace Melrivo.DataModel
{
    public abstract class UIContainerBase : UIComponentBase
    {
        protected UIContainerBase() { }
    }
}
