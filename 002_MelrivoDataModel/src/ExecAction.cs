/*
 * Records of runtime actions: a base stamped with the local time and defaulting to User as origin,
 * and subclasses for combo box selection, radio button toggling, screen chain command response and
 * firing, and text box input. Most copy Ids and values at construction, so later edits to the
 * source objects do not change them; the selected combo box row and the fired command are held by
 * reference instead.
 */
using System;

namespace Melrivo.DataModel
{
    public abstract class ExeActionBase
    {
        public ExeActionBase()
        {
            // Each subclass constructor runs this first, so When is the construction time even for
            // the parameterless forms.
            When = DateTime.Now;
            // The parameterized subclass constructors overwrite this with their userOrSystem
            // argument.
            UserOrSystem = UserOrSystem.User;
        }

        public UserOrSystem UserOrSystem { get; set; }
        public DateTime When { get; set; }
    }

    public class ExeActionComboboxItemSelected : ExeActionBase
    {
        public ExeActionComboboxItemSelected() { }

        /// <summary>
        /// All four objects must be non-null; the table Id comes from the combo box and the row Id
        /// from the row's DataTableRowId.
        /// </summary>
        public ExeActionComboboxItemSelected(ExeStep exeStep, ExeUIComboBox exeUIComboBox, ExeDataTableRow row, UserOrSystem userOrSystem )
        {
            ExeStepId = exeStep.Id;
            ExeUIComboBoxId = exeUIComboBox.Id;
            DataTableId = exeUIComboBox.DataTableId;
            DataTableRowId = row.DataTableRowId;
            // Kept by reference, so later edits to the row show through this action.
            ExeDataTableRowSelected = row;
            UserOrSystem = userOrSystem;
        }

        public string ExeStepId { get; set; }
        public string ExeUIComboBoxId { get; set; }
        public string DataTableId { get; set; }
        public string DataTableRowId { get; set; }
        public ExeDataTableRow ExeDataTableRowSelected { get; set; }
    }

    /// <summary>
    /// Action corresponding to a RadioButton's check/uncheck by the user.
    /// </summary>
    public class ExeActionRadioButtonChecked : ExeActionBase
    {
        public ExeActionRadioButtonChecked() { }

        /// <summary>
        /// Ctor
        /// </summary>
        public ExeActionRadioButtonChecked( ExeStep exeStep, ExeUIRadioButton exeUIRadioButton, UserOrSystem userOrSystem )
        {
            ExeStepId = exeStep.Id;
            ExeUIRadioButtonId = exeUIRadioButton.Id;
            // Snapshot of the button's state at construction; the private setter stops outside
            // code from changing it.
            IsChecked = exeUIRadioButton.IsChecked;
            UserOrSystem = userOrSystem;
        }

        public string ExeStepId { get; set; }
        public string ExeUIRadioButtonId { get; set; }
        public bool IsChecked { get; private set; }
    }

    /// <summary>
    /// Command response action.
    /// </summary>
    public class ExeActionScreenChainCmdResponse : ExeActionBase
    {
        public ExeActionScreenChainCmdResponse() { }

        /// <summary>
        /// Ctor
        /// </summary>
        public ExeActionScreenChainCmdResponse(ScreenChainCmdType cmdType, bool isConfirmed, UserOrSystem userOrSystem)
        {
            CmdType = cmdType;
            // Only this constructor sets it, so the parameterless form leaves it false.
            IsConfirmed = isConfirmed;
            UserOrSystem = userOrSystem;
        }

        public ScreenChainCmdType CmdType { get; set; }
        /// <summary>
        /// True when the command should be processed.
        /// </summary>
        public bool IsConfirmed { get; private set; }
    }

    /// <summary>
    /// Action corresponding to a screen chain command is processed when all required conditions are fulfilled.
    /// </summary>
    public class ExeActionScreenChainCmdFired : ExeActionBase
    {
        public ExeActionScreenChainCmdFired() { }

        /// <summary>
        /// Ctor
        /// </summary>
        public ExeActionScreenChainCmdFired(ExeScreenChainCmd exeScreenChainCmd, UserOrSystem userOrSystem)
        {
            // Held by reference, not copied.
            ExeScreenChainCmd = exeScreenChainCmd;
            UserOrSystem = userOrSystem;
        }

        public ExeScreenChainCmd ExeScreenChainCmd { get; set; }
    }

    public class ExeActionTextBoxInput : ExeActionBase
    {
        public ExeActionTextBoxInput() { }

        /// <summary>
        /// Ctor
        /// </summary>
        public ExeActionTextBoxInput( ExeStep exeStep, ExeUITextBox exeUITextBox, UserOrSystem userOrSystem )
        {
            ExeStepId = exeStep.Id;
            ExeUITextBoxId = exeUITextBox.Id;
            // Copies the text as it is now, so later changes to the box are not reflected here.
            Text = exeUITextBox.Text;
            UserOrSystem = userOrSystem;
        }

        public string ExeStepId { get; set; }
        public string ExeUITextBoxId { get; set; }
        public string Text { get; set; }
    }
}
