/*
 * Sends an execution result to an exporter chosen by format: Json goes to ExportJson, and every
 * other ExecResultExportType value goes to ExportCsv. Both exporters are built once in the
 * constructor with the same repository and reused on every call, and the result they return is
 * passed back unchanged.
 */
using Melrivo.Reposit.Contract;
using Melrivo.DataModel;

namespace Melrivo.Launcher.Core
{
    public class ExecResultExporter
    {
        IPrirevelReposit _prirevelReposit;
        ExportJson _exportJson;
        ExportCsv _exportCsv;

        public ExecResultExporter(IPrirevelReposit prirevelReposit)
        {
            _prirevelReposit = prirevelReposit;
            _exportJson = new ExportJson(_prirevelReposit);
            _exportCsv = new ExportCsv(_prirevelReposit);
        }

        public bool ExportExecResult(ExecResultExportType type, string pathName, Application application, ApplicationRev applicationRev, ExeApplicationRev exeApplicationRev)
        {
            // Only Json is tested, so any value that is not Json produces a CSV file.
            if (type == ExecResultExportType.Json)
                return _exportJson.ExportExecResultJson(pathName, application, applicationRev, exeApplicationRev);
            else
                return _exportCsv.ExportExecResultCsv(pathName, application, applicationRev, exeApplicationRev);

        }


    }
}
