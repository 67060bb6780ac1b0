/*
 * Empty abstract base for links; the protected constructor limits construction to subclasses.
 */
namespace Melrivo.Launcher.Core
{
    public abstract class LinkToModelBase
    {
        protected LinkToModelBase()
        {
        }
    }
}
