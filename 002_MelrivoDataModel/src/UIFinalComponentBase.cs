/*
 * Abstract base for leaf design-time components, with a protected constructor.
 */
namespace Melrivo.DataModel
{
    public abstract class UIFinalComponentBase : UIComponentBase
    {
        protected UIFinalComponentBase() { }
    }
}
