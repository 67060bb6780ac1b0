/*
 * Builds the execution result in memory as one indented JSON object holding "Header" and then
 * "ListExeRunEpoch", and writes it to a time-stamped .json file in a single call. ExportJsonHeader
 * and ExportJsonAllRunEpoch supply the two parts; both are created once in the constructor and
 * reused.
 */
using System;
using Melrivo.Reposit.Contract;
using System.Text;
using Melrivo.DataModel;
using Newtonsoft.Json;
using System.IO;

namespace Melrivo.Launcher.Core
{
    public class ExportJson
    {
        IPrirevelReposit _prirevelReposit;
        ExportJsonHeader _exportHeader;
        ExportJsonAllRunEpoch _exportAllRunEpoch;

        public ExportJson(IPrirevelReposit prirevelReposit)
        {
            _prirevelReposit = prirevelReposit;
            _exportHeader = new ExportJsonHeader();
            _exportAllRunEpoch = new ExportJsonAllRunEpoch(_prirevelReposit);
        }

        public bool ExportExecResultJson(string pathName, Application application, ApplicationRev applicationRev, ExeApplicationRev exeApplicationRev)
        {
            // Same timestamp pattern as the CSV export, so for the same second the two file names
            // differ only in extension.
            string fileName = "\\exec-result_" + String.Format("{0:yyyy-MM-dd_HHmmss}", DateTime.Now) + ".json";

            StringBuilder sb = new StringBuilder();

            using (var writer = new StringWriter(sb))
            {
                // The JSON writer writes into the StringBuilder, so nothing reaches the disk while
                // the object is being built.
                using (var jsonWriter = new JsonTextWriter(writer))
                {
                    // Begin of JSON
                    jsonWriter.Formatting = Formatting.Indented;
                    // Both parts write property names first, which is only valid because this root
                    // object is already open.
                    jsonWriter.WriteStartObject();

                    _exportHeader.Export(jsonWriter, exeApplicationRev);

                    _exportAllRunEpoch.Export(jsonWriter, exeApplicationRev);

                    // End of JSON
                    jsonWriter.WriteEndObject();
                }

                // Runs after the JSON writer is disposed, so the final closing brace has been
                // flushed into the builder. File.WriteAllText replaces an existing file, whereas
                // the CSV export uses CreateNew and refuses to.
                File.WriteAllText(pathName + "\\" + fileName, sb.ToString());
            }

                // Returns true whenever no exception was thrown.
                return true;
        }
    }
}
