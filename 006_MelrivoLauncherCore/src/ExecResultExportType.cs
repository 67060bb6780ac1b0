/*
 * Picks the format, JSON or CSV, for exporting execution results.
 */
namespace Melrivo.Launcher.Core
{
    public enum ExecResultExportType { Json, Csv };
}
