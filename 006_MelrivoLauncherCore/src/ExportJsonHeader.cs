/*
 * Writes the "Header" object for one execution of a revision: the execution id, the application
 * and revision ids, the termination as an enum name, and the begin and end times. The caller must
 * already be inside an open object, because this writes a property name first.
 */
using System;
using Melrivo.Reposit.Contract;
using Melrivo.DataModel;
using Newtonsoft.Json;

namespace Melrivo.Launcher.Core
{
    public class ExportJsonHeader
    {
        public void Export(JsonWriter writer, ExeApplicationRev exeResRawApplicationRev)
        {
            // Header
            writer.WritePropertyName("Header");
            writer.WriteStartObject();
            BuildRawHeader(writer, exeResRawApplicationRev);
            writer.WriteEndObject();
        }

        private void BuildRawHeader(JsonWriter writer, ExeApplicationRev exeApplicationRev)
        {
            // Id
            writer.WritePropertyName("Id");
            writer.WriteValue(exeApplicationRev.Id);

            // ApplicationId 
            writer.WritePropertyName("ApplicationId");
            writer.WriteValue(exeApplicationRev.ApplicationId);

            // ApplicationRevId
            writer.WritePropertyName("ApplicationRevId");
            writer.WriteValue(exeApplicationRev.ApplicationRevId);

            // Termination
            writer.WritePropertyName("Termination");
            // ToString writes the name, such as "Pause", rather than the underlying number.
            writer.WriteValue(exeApplicationRev.Termination.ToString());

            // DTBegin
            writer.WritePropertyName("DTBegin");
            writer.WriteValue(exeApplicationRev.DTBegin);

            // DTEnd
            writer.WritePropertyName("DTEnd");
            // Holds the value last stored by ExecMgr's End, Abort or Pause.
            writer.WriteValue(exeApplicationRev.DTEnd);
        }

    }
}
