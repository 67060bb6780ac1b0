/*
 * Lists the repository back ends the bootstrap can open: in memory or LiteDB.
 */
namespace Melrivo.UI.common
{
    public class AppBootstrapDef
    {
        public enum RepositoryTarget
        {
            InMemory,
            LiteDB
        };

    }
}
