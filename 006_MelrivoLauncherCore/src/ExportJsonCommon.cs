/*
 * Declares ExportJsonCommon as a public class with no members.
 */
using Newtonsoft.Json;

namespace Melrivo.Launcher.Core
{
    public class ExportJsonCommon
    {
    }
}
