/*
 * Writes a screen's recorded actions as a JSON array through a Newtonsoft JsonWriter. Export
 * writes the ListExeAction property and the array brackets, then walks the screen's action list in
 * order. Each action is dispatched by its runtime type to a builder that writes one flat object.
 * Every object starts with Type, UserOrSystem and When, then adds the fields for its kind. The
 * writer is shared by all builders and is left open, so the caller owns the surrounding object and
 * any flushing.
 */
using Melrivo.DataModel;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Melrivo.Launcher.Core
{
    public class ExportJsonScreenActions
    {
        /// <summary>
        /// Expects the writer to sit inside an open JSON object, because it starts with a property
        /// name. It writes that property and a complete array, then leaves the object open for the
        /// caller to continue or close.
        /// </summary>
        public void Export(JsonWriter writer, ExeScreen exeScreen)
        {
            writer.WritePropertyName("ListExeAction");

            //
            // Write collection ListExeAction
            //  

            writer.WriteStartArray();

            // Actions go out in list order; an empty list yields an empty array [].
            BuildListScreenAction(writer, exeScreen.ListAction);

            writer.WriteEndArray();
        }

        /// <summary>
        /// Writes one object per action straight into the open array; JsonWriter inserts the commas
        /// between them.
        /// </summary>
        private void BuildListScreenAction(JsonWriter writer, List<ExeActionBase> listAction)
        {
            foreach (ExeActionBase actionBase in listAction)
            {
                BuildScreenAction(writer, actionBase);
            }
        }

        /// <summary>
        /// Chooses a builder by type test, and the first match in the if/else chain wins. An action
        /// of any other type writes nothing, so it is dropped from the array without error.
        /// </summary>
        private void BuildScreenAction(JsonWriter writer, ExeActionBase action)
        {
            if (action is ExeActionScreenChainCmdFired actionScreenChainCmdFired)
            {
                BuildScreenExeActionScreenChainCmdFired(writer, actionScreenChainCmdFired);
            }
            else if (action is ExeActionScreenChainCmdResponse actionScreenChainCmdAbortResponse)
            {
                BuildScreenActionScreenChainCmdResponse(writer, actionScreenChainCmdAbortResponse);
            }
            else if (action is ExeActionComboboxItemSelected actionComboboxItemSelected)
            {
                BuildScreenExeActionComboboxItemSelected(writer, actionComboboxItemSelected);
            }
            else if (action is ExeActionTextBoxInput actionTextBoxInput)
            {
                BuildScreenExeActionTextBoxInput(writer, actionTextBoxInput);
            }
            else if (action is ExeActionRadioButtonChecked actionRadioButtonChecked)
            {
                BuildScreenExeActionRadioButtonChecked(writer, actionRadioButtonChecked);
            }
        }

        /// <summary>
        /// Writes a fired screen chain command; CmdType and TextCode are read through the nested
        /// ExeScreenChainCmd rather than from the action itself.
        /// </summary>
        private void BuildScreenExeActionScreenChainCmdFired(JsonWriter writer, ExeActionScreenChainCmdFired actionScreenChainCmdFired)
        {
            writer.WriteStartObject();

            writer.WritePropertyName("Type");
            writer.WriteValue("ScreenChainCmdFired");

            writer.WritePropertyName("UserOrSystem");
            writer.WriteValue(actionScreenChainCmdFired.UserOrSystem.ToString());

            writer.WritePropertyName("When");
            writer.WriteValue(actionScreenChainCmdFired.When);

            writer.WritePropertyName("CmdType");
            writer.WriteValue(actionScreenChainCmdFired.ExeScreenChainCmd.ScreenChainCmdType.ToString());

            writer.WritePropertyName("TextCode");
            writer.WriteValue(actionScreenChainCmdFired.ExeScreenChainCmd.TextCode);

            writer.WriteEndObject();
        }

        /// <summary>
        /// Writes a combo box selection; besides the ids it flattens the cells of the selected row
        /// into one string.
        /// </summary>
        private void BuildScreenExeActionComboboxItemSelected(JsonWriter writer, ExeActionComboboxItemSelected actionComboboxItemSelected)
        {
            writer.WriteStartObject();

            writer.WritePropertyName("Type");
            writer.WriteValue("ComboboxItemSelected");

            writer.WritePropertyName("UserOrSystem");
            writer.WriteValue(actionComboboxItemSelected.UserOrSystem.ToString());

            writer.WritePropertyName("When");
            writer.WriteValue(actionComboboxItemSelected.When);

            writer.WritePropertyName("ExeStepId");
            writer.WriteValue(actionComboboxItemSelected.ExeStepId);

            writer.WritePropertyName("ExeUIComboBoxId");
            writer.WriteValue(actionComboboxItemSelected.ExeUIComboBoxId);

            writer.WritePropertyName("DataTableId");
            writer.WriteValue(actionComboboxItemSelected.DataTableId);

            writer.WritePropertyName("DataTableRowId");
            writer.WriteValue(actionComboboxItemSelected.DataTableRowId);

            // Appends each cell's value followed by a pipe, so cells A, B and C give "A|B|C|"
            // before trimming.
            string str = "";
            foreach (ExeDataTableCellBase cell in actionComboboxItemSelected.ExeDataTableRowSelected.ListExeDataTableCell)
            {
                str += ExeCommon.GetExeDataTableCellValue(cell) + "|";
            }

            // Drops the trailing pipe, turning "A|B|C|" into "A|B|C". A row with no cells leaves
            // the string empty, and the length check skips the trim, which would otherwise call
            // Substring(0, -1) and throw.
            if (str.Length > 0)
                str = str.Substring(0, str.Length - 1);

            writer.WritePropertyName("ExeDataTableRowSelected");
            writer.WriteValue(str);
            writer.WriteEndObject();
        }

        /// <summary>
        /// Writes one text box input, with the box id and the entered text.
        /// </summary>
        private void BuildScreenExeActionTextBoxInput(JsonWriter writer, ExeActionTextBoxInput actionTextBoxInput)
        {
            writer.WriteStartObject();

            writer.WritePropertyName("Type");
            writer.WriteValue("TextBoxInput");

            writer.WritePropertyName("UserOrSystem");
            writer.WriteValue(actionTextBoxInput.UserOrSystem.ToString());

            writer.WritePropertyName("When");
            writer.WriteValue(actionTextBoxInput.When);

            writer.WritePropertyName("ExeStepId");
            writer.WriteValue(actionTextBoxInput.ExeStepId);

            writer.WritePropertyName("ExeUITextBoxId");
            writer.WriteValue(actionTextBoxInput.ExeUITextBoxId);

            writer.WritePropertyName("Text");
            writer.WriteValue(actionTextBoxInput.Text);

            writer.WriteEndObject();
        }

        /// <summary>
        /// Writes a radio button change; IsChecked is passed to WriteValue as it is.
        /// </summary>
        private void BuildScreenExeActionRadioButtonChecked(JsonWriter writer, ExeActionRadioButtonChecked actionRadioButtonChecked)
        {
            writer.WriteStartObject();

            writer.WritePropertyName("Type");
            writer.WriteValue("RadioButtonChecked");

            writer.WritePropertyName("UserOrSystem");
            writer.WriteValue(actionRadioButtonChecked.UserOrSystem.ToString());

            writer.WritePropertyName("When");
            writer.WriteValue(actionRadioButtonChecked.When);

            writer.WritePropertyName("ExeStepId");
            writer.WriteValue(actionRadioButtonChecked.ExeStepId);

            writer.WritePropertyName("ExeUIRadioButtonId");
            writer.WriteValue(actionRadioButtonChecked.ExeUIRadioButtonId);

            writer.WritePropertyName("IsChecked");
            writer.WriteValue(actionRadioButtonChecked.IsChecked);

            writer.WriteEndObject();
        }

        /// <summary>
        /// Writes the answer to a screen chain command prompt; CmdType and IsConfirmed come from
        /// the action itself, not from a nested command as in the fired case.
        /// </summary>
        private void BuildScreenActionScreenChainCmdResponse(JsonWriter writer, ExeActionScreenChainCmdResponse actionScreenChainCmdAbortResponse)
        {
            writer.WriteStartObject();

            writer.WritePropertyName("Type");
            writer.WriteValue("ScreenChainCmdResponse");

            writer.WritePropertyName("UserOrSystem");
            writer.WriteValue(actionScreenChainCmdAbortResponse.UserOrSystem.ToString());

            writer.WritePropertyName("When");
            writer.WriteValue(actionScreenChainCmdAbortResponse.When);

            writer.WritePropertyName("CmdType");
            writer.WriteValue(actionScreenChainCmdAbortResponse.CmdType.ToString());

            writer.WritePropertyName("IsConfirmed");
            // IsConfirmed goes through ToString, so it lands in the JSON as a string, while
            // IsChecked in the radio button object keeps its own value type.
            writer.WriteValue(actionScreenChainCmdAbortResponse.IsConfirmed.ToString());

            writer.WriteEndObject();
        }
    }
}
