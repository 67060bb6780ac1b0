/*
 * Declares an empty public class with no members or behaviour.
 */
namespace Melrivo.Launcher.Controllers
{
    public class DefGen
    {
    }
}
