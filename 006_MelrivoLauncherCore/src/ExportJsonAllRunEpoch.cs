/*
 * Writes the "ListExeRunEpoch" array for a revision. For each run epoch id on the revision it
 * loads the epoch and writes its id and times, followed by its screens. Each screen gets its id,
 * its design ScreenId, the name from the design screen, its times, its actions and its steps, and
 * each step gets its component tree. Every record is fetched from the repository by id at the
 * point it is written, and the id lists set the order. The caller must already have an object
 * open, because this starts with a property name.
 */
using System;
using System.Collections.Generic;
using Melrivo.Reposit.Contract;
using Melrivo.DataModel;
using Newtonsoft.Json;

namespace Melrivo.Launcher.Core
{
    public class ExportJsonAllRunEpoch
    {
        ExportJsonScreenActions _exportScreenActions;

        ExportJsonComponent _exportComponent;
        IPrirevelReposit _prirevelReposit;

        public ExportJsonAllRunEpoch(IPrirevelReposit prirevelReposit)
        {
            _prirevelReposit = prirevelReposit;
            _exportScreenActions = new ExportJsonScreenActions();
            _exportComponent = new ExportJsonComponent();
        }

        public void Export(JsonWriter writer, ExeApplicationRev exeApplicationRev)
        {
            writer.WritePropertyName("ListExeRunEpoch");
            writer.WriteStartArray();
            BuildListRunEpoch(writer, exeApplicationRev);
            writer.WriteEndArray();
        }

        private void BuildListRunEpoch(JsonWriter writer, ExeApplicationRev exeApplicationRev)
        {
            // One object per id, in the revision's ListExeRunEpochId order. The epoch returned by
            // the lookup is used without a null check.
            foreach (string exeRunEpochId in exeApplicationRev.ListExeRunEpochId)
            {
                ExeApplicationRevRunEpoch exeRunEpoch = _prirevelReposit.ExecResult.FindExeRunEpochById(exeRunEpochId);

                writer.WriteStartObject();
                BuildRunEpoch(writer, exeRunEpoch);
                writer.WriteEndObject();
            }
        }

        private void BuildRunEpoch(JsonWriter writer, ExeApplicationRevRunEpoch runEpoch)
        {
            // Id
            writer.WritePropertyName("Id");
            writer.WriteValue(runEpoch.Id);

            // DTBegin
            writer.WritePropertyName("DTBegin");
            // Newtonsoft writes DateTime values in ISO 8601 format by default.
            writer.WriteValue(runEpoch.DTBegin);

            // DTEnd
            writer.WritePropertyName("DTEnd");
            writer.WriteValue(runEpoch.DTEnd);

            writer.WritePropertyName("ListExeScreen");
            writer.WriteStartArray();
            BuildListRawScreen(writer, runEpoch.ListExeScreenId);
            writer.WriteEndArray();
        }

        private void BuildListRawScreen(JsonWriter writer, List<string> listExeResRawScreenId)
        {
            // List
            // row
            foreach (String strExeResRawScreenId in listExeResRawScreenId)
            {
                ExeScreen exeScreen = _prirevelReposit.ExecResult.FindExeScreenById(strExeResRawScreenId);
                // The execution record stores only the design screen id, so the design screen is
                // loaded to supply the name.
                Screen screen = _prirevelReposit.BinMgr.FindScreenById(exeScreen.ScreenId);

                writer.WriteStartObject();
                BuildExeScreen(writer, exeScreen, screen);
                writer.WriteEndObject();
            }
        }

        private void BuildExeScreen(JsonWriter writer, ExeScreen exeScreen, Screen screen)
        {
            // Id
            writer.WritePropertyName("Id");
            writer.WriteValue(exeScreen.Id);

            // ScreenId
            writer.WritePropertyName("ScreenId");
            writer.WriteValue(exeScreen.ScreenId);

            // Name
            writer.WritePropertyName("Name");
            writer.WriteValue(screen.Name);

            // DTBegin
            writer.WritePropertyName("DTBegin");
            writer.WriteValue(exeScreen.DTBegin);

            // DTEnd
            writer.WritePropertyName("DTEnd");
            writer.WriteValue(exeScreen.DTEnd);

            // The screen actions are written into this same screen object, so they land between
            // DTEnd and ListExeStep.
            _exportScreenActions.Export(writer, exeScreen);

            writer.WritePropertyName("ListExeStep");
            writer.WriteStartArray();
            BuildListExeStep(writer, exeScreen.ListExeStepId);
            writer.WriteEndArray();
        }

        private void BuildListExeStep(JsonWriter writer, List<string> listExeStepId)
        {
            // List
            // row
            foreach (String exeStepId in listExeStepId)
            {
                // Looks steps up by their execution id alone, unlike the CSV export, which scopes
                // the lookup to the run and the screen.
                ExeStep exeStep = _prirevelReposit.ExecResult.FindExeStepById(exeStepId);

                writer.WriteStartObject();

                BuildExeStep(writer, exeStep);

                writer.WriteEndObject();
            }
        }

        private void BuildExeStep(JsonWriter writer, ExeStep exeStep)
        {
            // Id
            writer.WritePropertyName("Id");
            writer.WriteValue(exeStep.Id);

            // StepId
            writer.WritePropertyName("StepId");
            writer.WriteValue(exeStep.StepId);

            // UIComponents

            writer.WritePropertyName("ListExeUIComponent");
            writer.WriteStartArray();
            // The step's root container and its whole subtree become the single element of this
            // array.
            _exportComponent.BuildExeUIComponent(writer, exeStep.ExeUIContainer);
            writer.WriteEndArray();

        }

    }
}
