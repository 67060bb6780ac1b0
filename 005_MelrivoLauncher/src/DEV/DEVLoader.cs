using Melrivo.Launcher.Core;
using Melrivo.Launcher.Core.Runner;

namespace Melrivo.Launcher.DEV
{
    /// <summary>
    /// This type is empty and has only a parameterless constructor.
    /// </summary>
    public class DEVLoader
    {
        public DEVLoader() { }   
    }
}
