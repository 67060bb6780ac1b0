using System;
using Melrivo.Core.Common;
using Melrivo.Reposit.Contract;
using Melrivo.DataModel;
using Newtonsoft.Json;

namespace Melrivo.Launcher.Core
{
    /// <summary>
    /// Writes a step's components as JSON, containers with their children.
    /// </summary>
    public class ExportJsonComponent
    {
        public void BuildExeUIComponent(JsonWriter writer, ExeUIComponentBase exeUIComponent)
        {
            // FinalComponent?
            ExeUIFinalComponentBase exeUIFinalComponent = exeUIComponent as ExeUIFinalComponentBase;
            if (exeUIFinalComponent != null)
            {
                BuildExeUIFinalComponent(writer, exeUIFinalComponent);
                return;
            }

            // Anything that is not a leaf is treated as a container, written with its children.
            BuildExeUIContainer(writer, exeUIComponent as ExeUIContainerBase);
        }

        /// <summary>
        /// One object is always opened and closed, so a leaf type not matched below still appears
        /// as an empty {} in the array.
        /// </summary>
        public void BuildExeUIFinalComponent(JsonWriter writer, ExeUIFinalComponentBase exeUIComponent)
        {
            writer.WriteStartObject();
            // UILabel
            ExeUILabel exeUILabel = exeUIComponent as ExeUILabel;
            if (exeUILabel != null)
            {
                BuildExeUILabel(writer, exeUILabel);
            }

            // UITextBox
            ExeUITextBox exeUITextBox = exeUIComponent as ExeUITextBox;
            if (exeUITextBox != null)
            {
                BuildRawUITextBox(writer, exeUITextBox);
            }

            // UIComboBox
            ExeUIComboBox exeUIComboBox = exeUIComponent as ExeUIComboBox;
            if (exeUIComboBox != null)
            {
                BuildExeUIComboBox(writer, exeUIComboBox);
            }
            
            // UIRadioButton
            ExeUIRadioButton exeUIRadioButton = exeUIComponent as ExeUIRadioButton;
            if (exeUIRadioButton != null)
            {
                BuildUIRadioButton(writer, exeUIRadioButton);
            }
            writer.WriteEndObject();

        }

        /// <summary>
        /// A container becomes one object wrapping a single property named after its type, with
        /// its children, in slot order, in ListExeUIComponent; empty slots are left out.
        /// </summary>
        private void BuildExeUIContainer(JsonWriter writer, ExeUIContainerBase exeUIContainer)
        {
            writer.WriteStartObject();
            // GetType().Name gives the runtime class, such as ExeUIStackPanel or ExeUIDockPanel,
            // so the key differs for each kind of container.
            writer.WritePropertyName(exeUIContainer.GetType().Name);
            writer.WriteStartObject();
            writer.WritePropertyName("Id");
            writer.WriteValue(exeUIContainer.Id);
            writer.WritePropertyName("Name");
            writer.WriteValue(exeUIContainer.Name);
            writer.WritePropertyName("ListExeUIComponent");
            writer.WriteStartArray();
            // Each child is written through BuildExeUIComponent, so nested containers recurse to
            // any depth.
            foreach (ExeUIComponentBase child in BuilderHelper.ListExeUIComponentChildren(exeUIContainer))
                BuildExeUIComponent(writer, child);
            writer.WriteEndArray();
            writer.WriteEndObject();
            writer.WriteEndObject();
        }

        private void BuildExeUILabel(JsonWriter writer, ExeUILabel exeUILabel)
        {
            // The keys are not uniform across types (ExeUILabel, UITextBox, ExeUIComboBox,
            // ExeUIRadioButton), so anything reading the file must match these exact names.
            writer.WritePropertyName("ExeUILabel");
            writer.WriteStartObject();

            writer.WritePropertyName("Id");
            writer.WriteValue(exeUILabel.Id);

            writer.WritePropertyName("UILabelId");
            writer.WriteValue(exeUILabel.UIComponentId);

            writer.WritePropertyName("Text");
            writer.WriteValue(exeUILabel.Text);
            writer.WriteEndObject();
        }

        private void BuildRawUITextBox(JsonWriter writer, ExeUITextBox exeUITextBox)
        {
            writer.WritePropertyName("UITextBox");
            writer.WriteStartObject();

            writer.WritePropertyName("Id");
            writer.WriteValue(exeUITextBox.Id);

            writer.WritePropertyName("UITextBoxId");
            writer.WriteValue(exeUITextBox.UIComponentId);

            writer.WritePropertyName("Text");
            // A null text is written as the string "(null)", which cannot be told apart from a
            // user who typed "(null)".
            string strText = "(null)";
            if (exeUITextBox.Text != null)
                strText = exeUITextBox.Text;
            writer.WriteValue(strText);

            writer.WriteEndObject();
        }

        private void BuildExeUIComboBox(JsonWriter writer, ExeUIComboBox exeUIComboBox)
        {
            writer.WritePropertyName("ExeUIComboBox");
            writer.WriteStartObject();

            writer.WritePropertyName("Id");
            writer.WriteValue(exeUIComboBox.Id);

            writer.WritePropertyName("UIComboBoxId");
            writer.WriteValue(exeUIComboBox.UIComponentId);

            writer.WritePropertyName("DataTableId");
            writer.WriteValue(exeUIComboBox.DataTableId);

            // The selected row's id is written when a row is selected, and the string "(null)"
            // when none is.
            writer.WritePropertyName("DataTableRowId");
            string strValue = "(null)";
            if (exeUIComboBox.ExeDataTableRowSelected != null)
            {
                writer.WriteValue(exeUIComboBox.ExeDataTableRowSelected.DataTableRowId);

                strValue = "";
                // Joins every cell value with '|' and then drops the trailing bar: cells "A" and
                // "B" give "A|B|" and then "A|B". A row with no cells leaves "", and the length
                // check skips the trim.
                foreach (ExeDataTableCellBase exeDataTableCell in exeUIComboBox.ExeDataTableRowSelected.ListExeDataTableCell)
                {
                    strValue = strValue + ExeCommon.GetExeDataTableCellValue(exeDataTableCell) + "|";
                }
                if (strValue.Length > 0)
                    strValue = strValue.Substring(0, strValue.Length - 1);
            }
            else
                writer.WriteValue("(null)");

            // Holds the joined cell values, or "(null)" when nothing is selected.
            writer.WritePropertyName("ExeDataTableRowSelected");
            writer.WriteValue(strValue);

            writer.WriteEndObject();
        }

        private void BuildUIRadioButton(JsonWriter writer, ExeUIRadioButton exeUIRadioButton)
        {
            writer.WritePropertyName("ExeUIRadioButton");
            writer.WriteStartObject();

            writer.WritePropertyName("Id");
            writer.WriteValue(exeUIRadioButton.Id);

            writer.WritePropertyName("UIRadioButtonId");
            writer.WriteValue(exeUIRadioButton.UIComponentId);

            writer.WritePropertyName("Text");
            writer.WriteValue(exeUIRadioButton.Text);

            writer.WritePropertyName("IsChecked");
            // Written as a JSON boolean, not a string.
            writer.WriteValue(exeUIRadioButton.IsChecked);

            writer.WriteEndObject();
        }

    }
}
