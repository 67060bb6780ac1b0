/*
 * Writes one execution of an application revision to a semicolon-separated UTF-8 file in the given
 * folder, naming the file after the current time. The file opens with header lines for the
 * application name, its creation date, the execution start and end and the termination, followed
 * by a column-title line. After that comes one line per exported leaf component, in design order:
 * screens in ListScreenInAppRev order, steps in ListStepInScreen order, then components in the
 * order the container walk reaches them. For each screen, only the ExeScreen the repository
 * returns for that screen id within the run is used, and screens with none are left out.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Melrivo.DataModel;
using Melrivo.Reposit.Contract;

namespace Melrivo.Launcher.Core
{
    public class ExportCsv
    {
        IPrirevelReposit _prirevelReposit;

        public ExportCsv(IPrirevelReposit prirevelReposit)
        {
            _prirevelReposit = prirevelReposit;
        }

        public bool ExportExecResultCsv(string pathName, Application application, ApplicationRev applicationRev, ExeApplicationRev exeApplicationRev)
        {
            // The "HH" pattern is a 24-hour clock, so runs at 09:15 and 21:15 on the same day give
            // "_091500" and "_211500".
            string fileName = "\\exec-result_" + String.Format("{0:yyyy-MM-dd_HHmmss}", DateTime.Now) + ".csv";

            StringBuilder sb = new StringBuilder();

            using (var writer = new StringWriter(sb))
            {
                // FileMode.CreateNew throws if the file already exists, so two exports within the
                // same second fail rather than overwrite.
                FileStream fs = new FileStream(pathName + fileName, FileMode.CreateNew);
                // Disposing the StreamWriter also closes the FileStream. Encoding.UTF8 writes a
                // byte-order mark at the start of the file.
                using (StreamWriter file = new StreamWriter(fs, Encoding.UTF8))
                {
                    // Header lines use the same ';' separator as the data rows, so a spreadsheet
                    // puts the label and the value in separate columns.
                    file.WriteLine("application name:" + ";" + application.Name);
                    // Dates use the same year-month-day, underscore, hour-minute-second pattern as
                    // the file name.
                    file.WriteLine("Creation date:" + ";" + String.Format("{0:yyyy-MM-dd_HHmmss}", application.DTCreation));
                    file.WriteLine("Execution start date:" + ";" + String.Format("{0:yyyy-MM-dd_HHmmss}", exeApplicationRev.DTBegin));
                    file.WriteLine("Execution end date:" + ";" + String.Format("{0:yyyy-MM-dd_HHmmss}", exeApplicationRev.DTEnd));
                    // The enum is written by name, such as Normal, Abort or Pause.
                    file.WriteLine("Termination:" + ";" + exeApplicationRev.Termination);
                    // There are six column titles, but most rows fill five; only radio button rows
                    // reach six, because their value holds "IsChecked;Text".
                    file.WriteLine("#screen;#step;#component;#type;#value;#value2");

                    ExportExeApplicationRev(file, application, applicationRev, exeApplicationRev);
                }
            }

            // Every path that completes returns true; failures such as an existing file arrive as
            // exceptions, not as false.
            return true;
        }

        private void ExportExeApplicationRev(StreamWriter file, Application application, ApplicationRev applicationRev, ExeApplicationRev exeApplicationRev)
        {
            foreach (ScreenInAppRev screenInAppRev in applicationRev.ListScreenInAppRev)
            {
                Screen screen = _prirevelReposit.BinMgr.FindScreenById(screenInAppRev.ScreenId);

                // A null result means this screen was never executed in this run, so it produces
                // no rows.
                ExeScreen exeScreen = _prirevelReposit.ExecResult.FindLastExeScreenByScreenId(exeApplicationRev, screen.Id);

                if (exeScreen == null)
                    continue;

                ExportScreen(file, exeApplicationRev, screen, exeScreen);
            }
        }

        private void ExportScreen(StreamWriter file, ExeApplicationRev exeApplicationRev, Screen screen, ExeScreen exeScreen)
        {
            foreach (StepInScreen stepInScreen in screen.ListStepInScreen)
            {
                Step step = _prirevelReposit.BinMgr.FindStepById(stepInScreen.StepId);
                // The step is looked up within this run and this screen execution. It is passed on
                // without a null check, so ExportStep dereferences it directly.
                ExeStep exeStep = _prirevelReposit.ExecResult.FindExeStepById(exeApplicationRev, exeScreen.Id, step.Id);

                ExportStep(file, exeApplicationRev, screen, step, exeStep);
            }
        }

        private void ExportStep(StreamWriter file, ExeApplicationRev exeApplicationRev, Screen screen, Step step, ExeStep exeStep)
        {
            ExportCsvComponent(file, exeApplicationRev, screen, step, exeStep, exeStep.ExeUIContainer);
        }

        /// <summary>
        /// Containers are walked recursively; any component that is not a container is treated as a
        /// leaf, and an empty slot is skipped.
        /// </summary>
        private void ExportCsvComponent(StreamWriter file, ExeApplicationRev exeApplicationRev, Screen screen, Step step, ExeStep exeStep, ExeUIComponentBase exeUIComponent)
        {
            // Empty slots, such as an unused side of a dock panel, end the walk here.
            if (exeUIComponent == null)
                return;

            // Container?
            ExeUIContainerBase uIContainer = exeUIComponent as ExeUIContainerBase;
            if (uIContainer != null)
            {
                ExportCsvContainer(file, exeApplicationRev, screen, step, exeStep, uIContainer);
                return;
            }

            // Any component that is not a container goes through the leaf path.
            ExportCsvFinalComponent(file, exeApplicationRev, screen, step, exeStep, exeUIComponent as ExeUIFinalComponentBase);
        }

        private void ExportCsvContainer(StreamWriter file, ExeApplicationRev exeApplicationRev, Screen screen, Step step, ExeStep exeStep, ExeUIContainerBase exeUIContainer)
        {
            // StackPanel?
            ExeUIStackPanel exeStackPanel = exeUIContainer as ExeUIStackPanel;
            // Children are exported in list order, each recursing through ExportCsvComponent.
            if (exeStackPanel != null)
            {
                foreach (ExeUIComponentBase exeUIComponent in exeStackPanel.ListUIComponent)
                    ExportCsvComponent(file, exeApplicationRev, screen, step, exeStep, exeUIComponent);
                return;
            }

            // DockPanel?
            ExeUIDockPanel exeDockPanel = exeUIContainer as ExeUIDockPanel;
            // Sides are visited bottom, center, left, right, top, and rows follow that order
            // rather than the on-screen position.
            if (exeDockPanel != null)
            {

                ExportCsvComponent(file, exeApplicationRev, screen, step, exeStep, exeDockPanel.UIComponentBottom);
                ExportCsvComponent(file, exeApplicationRev, screen, step, exeStep, exeDockPanel.UIComponentCenter);
                ExportCsvComponent(file, exeApplicationRev, screen, step, exeStep, exeDockPanel.UIComponentLeft);
                ExportCsvComponent(file, exeApplicationRev, screen, step, exeStep, exeDockPanel.UIComponentRight);
                ExportCsvComponent(file, exeApplicationRev, screen, step, exeStep, exeDockPanel.UIComponentTop);

                return;
            }

            // Grid2Col1Line?
            ExeUIGrid2Col1Line exeGrid2Col1Line = exeUIContainer as ExeUIGrid2Col1Line;
            // The left cell's rows come before the right cell's. A container of any other type
            // writes nothing.
            if (exeGrid2Col1Line != null)
            {
                ExportCsvComponent(file, exeApplicationRev, screen, step, exeStep, exeGrid2Col1Line.UIComponentLeft);
                ExportCsvComponent(file, exeApplicationRev, screen, step, exeStep, exeGrid2Col1Line.UIComponentRight);
                return;
            }

        }

        private void ExportCsvFinalComponent(StreamWriter file, ExeApplicationRev exeApplicationRev, Screen screen, Step step, ExeStep exeStep, ExeUIFinalComponentBase exeUIComponent)
        {

            // Components whose ExportIt flag is false produce no row at all.
            if (!exeUIComponent.ExportIt)
                return;

            // View Label
            string line = "??";
            string value = "";

            // UILabel
            ExeUILabel exeUILabel = exeUIComponent as ExeUILabel;
            if (exeUILabel != null)
            {
                line = "Label";
                value = exeUILabel.Text;
            }


            // UITextBox
            ExeUITextBox exeUITextBox = exeUIComponent as ExeUITextBox;
            if (exeUITextBox != null)
            {
                line = "TextBox";
                value = exeUITextBox.Text;
            }


            // RadioButton
            ExeUIRadioButton exeUIRadioButton = exeUIComponent as ExeUIRadioButton;
            if (exeUIRadioButton != null)
            {
                line = "RadioButton";
                // The boolean prints as True or False, so a checked button labelled Yes gives
                // "True;Yes" and fills two columns.
                value = exeUIRadioButton.IsChecked + ";" + exeUIRadioButton.Text;
            }

            // UIComboBox
            ExeUIComboBox exeComboBox = exeUIComponent as ExeUIComboBox;
            if (exeComboBox != null)
            {
                line = "ComboBox";
                ExeDataTableRow selectedRow = exeComboBox.ExeDataTableRowSelected;
                // A combobox with no selection shows "-" in the value column.
                if (selectedRow == null)
                    value = "-";
                else
                {
                    // Takes the selected row's cell in the combobox's displayed column. Only a
                    // string cell supplies a value; a missing or non-string cell leaves the value
                    // empty.
                    ExeDataTableCellBase exeDataTableCell =
                            selectedRow.ListExeDataTableCell.Where(c => c.ColumnId.Equals(exeComboBox.DisplayedColumnId)).FirstOrDefault();

                    ExeDataTableCellString exeDataTableCellString = exeDataTableCell as ExeDataTableCellString;

                    if (exeDataTableCellString != null)
                        value = exeDataTableCellString.Value;
                }
            }
            // Fields are joined with ';' exactly as they are, so a ';' inside a name or a text
            // adds an extra column.
            file.WriteLine(screen.Name + ";" + step.Name + ";" + exeUIComponent.Name + ";" + line + ";" + value);
        }

    }
}
