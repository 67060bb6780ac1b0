/*
 * Declares a class whose only member is a parameterless constructor with an empty body.
 */
using Melrivo.Launcher.Core;

namespace Melrivo.Launcher.DEV
{
    public class DEVLoader
    {
        public DEVLoader() { }   
    }
}
