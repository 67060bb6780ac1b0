/*
 * Drives whole runs of the sample application through a LauncherCore wired by RunDriver, then
 * checks what the core showed and what it wrote into the store's execution results. xUnit builds a
 * new instance for each test, so each test gets its own seeded LiteDB store and sample, and runs
 * never carry over between tests. Screens are addressed by their position in RunDriver.Shown. That
 * list grows on every display, so Next or Prev adds a new entry instead of replacing one.
 */
using System;
using System.IO;
using System.Linq;
using Melrivo.DataModel;
using Melrivo.Launcher.Core;
using Newtonsoft.Json.Linq;
using Xunit;
using static Melrivo.DataModel.DataModelDef;

namespace Melrivo.Tests
{
    /// <summary>
    /// Runs of the sample application through LauncherCore on the LiteDB store.
    /// </summary>
    public class LauncherCoreTests
    {
        /// <summary>
        /// Built in the field initializer, which runs before the constructor body, so the
        /// constructor can already hand its store to RunDriver.
        /// </summary>
        private readonly SampleWorld _w = new SampleWorld(RepoFixture.NewLiteDB());
        private readonly RunDriver _run;

        public LauncherCoreTests()
        {
            _run = new RunDriver(_w.Repo);
        }

        /// <summary>
        /// The screen index counts displays, not screen order: after Next then Prev, index 2 is the
        /// first screen again. The step itself is read from the store by id through
        /// RunDriver.Steps.
        /// </summary>
        private ExeStep Step(int screenIndex, int stepIndex)
        {
            return _run.Steps(_run.Shown[screenIndex])[stepIndex];
        }

        [Fact]
        public void Run_starts_on_the_first_screen_with_its_steps_and_components()
        {
            _run.Start(_w.App, _w.AppRev);

            var exeScreen = _run.Shown.Single();
            Assert.Equal(_w.ScreenAt(0).Id, exeScreen.ScreenId);
            // The first screen holds two steps: the question with its combo box, then the radio
            // buttons, of which rdbRiche starts checked.
            Assert.Equal(2, exeScreen.ListExeStepId.Count);
            var step1 = Step(0, 0).ExeUIContainer;
            Assert.Equal("Aimez-vous les chiens?", RunDriver.Find<ExeUILabel>(step1, "lbQuestAimerChiens").Text);
            Assert.Equal(3, RunDriver.Find<ExeUIComboBox>(step1, "cbbOuiNonNeSaisPas").ListExeDataTableRow.Count);
            Assert.True(RunDriver.Find<ExeUIRadioButton>(Step(0, 1).ExeUIContainer, "rdbRiche").IsChecked);
            // The default bar offers only Next and Abort, in that order. Pause appears only on
            // screens given the NextPauseAbort chain model, as the next tests do.
            Assert.Equal(new[] { ScreenChainCmdType.Next, ScreenChainCmdType.Abort },
                exeScreen.ExeScreenChain.ListExeScreenChainCmd.Select(c => c.ScreenChainCmdType));
        }

        [Fact]
        public void Inputs_are_saved_into_the_runs_step_and_the_run_goes_next_prev_and_ends()
        {
            _run.Start(_w.App, _w.AppRev);
            var step1 = Step(0, 0);
            var combo = RunDriver.Find<ExeUIComboBox>(step1.ExeUIContainer, "cbbOuiNonNeSaisPas");
            // Picks row 1, the second of three. The link names the step the input belongs to, and
            // the checks further down read that step back from the store by the same id.
            _run.Core.DoActionUIComboBoxItemSelected(combo, combo.ListExeDataTableRow[1], new LinkToExeStep(step1));
            var step2 = Step(0, 1);
            _run.Core.DoActionUIRadioButtonIsChecked(RunDriver.Find<ExeUIRadioButton>(step2.ExeUIContainer, "rdbPauvre"), new LinkToExeStep(step2), true);

            // Next shows the second screen as a new entry, at index 1 of Shown.
            _run.Fire(ScreenChainCmdType.Next);
            Assert.Equal(_w.ScreenAt(1).Id, _run.Shown[1].ScreenId);
            var step3 = Step(1, 0);
            _run.Core.DoActionUITextBoxInput(RunDriver.Find<ExeUITextBox>(step3.ExeUIContainer, "tbUserName"), new LinkToExeStep(step3), "Bob");

            // The values are read back from the store, not from the objects held above, so the
            // checks prove they were saved and not only changed in memory.
            var stored = _w.Repo.ExecResult;
            Assert.Equal(combo.ListExeDataTableRow[1].DataTableRowId,
                RunDriver.Find<ExeUIComboBox>(stored.FindExeStepById(step1.Id).ExeUIContainer, "cbbOuiNonNeSaisPas").ExeDataTableRowSelected.DataTableRowId);
            Assert.True(RunDriver.Find<ExeUIRadioButton>(stored.FindExeStepById(step2.Id).ExeUIContainer, "rdbPauvre").IsChecked);
            Assert.Equal("Bob", RunDriver.Find<ExeUITextBox>(stored.FindExeStepById(step3.Id).ExeUIContainer, "tbUserName").Text);

            // Prev replays the first screen with the values entered there.
            _run.Fire(ScreenChainCmdType.Prev);
            Assert.Equal(_w.ScreenAt(0).Id, _run.Shown[2].ScreenId);
            Assert.True(RunDriver.Find<ExeUIRadioButton>(Step(2, 1).ExeUIContainer, "rdbPauvre").IsChecked);

            // Next then End from the second screen ends the run once, leaves the core Ready for
            // another run, and marks the stored run Normal.
            _run.Fire(ScreenChainCmdType.Next);
            _run.Fire(ScreenChainCmdType.End);
            Assert.Equal(1, _run.Ends);
            Assert.Equal(RunStage.Ready, _run.Core.CurrRunStage);
            Assert.Equal(ExeApplicationTermination.Normal, _run.Run().Termination);
        }

        [Fact]
        public void Abort_and_pause_are_asked_then_cancelled_or_confirmed_and_a_paused_run_resumes_where_it_stopped()
        {
            // The second screen gets a bar with Pause, as a user would choose in the editor.
            _w.Core.CreateScreenChainForScreen(_w.ScreenAt(1), _w.Repo.ModelsMgr.FindScreenChainModelByName(ScreenChainModelType.BuiltIn_NextPauseAbort.ToString()));
            // The first Abort is answered No: the dialog is recorded, but the run neither ends nor
            // gets a termination.
            _run.Start(_w.App, _w.AppRev);
            _run.Answer = DialogBoxResult.No;
            _run.Fire(ScreenChainCmdType.Abort);
            Assert.Equal(DialogBoxType.AbortRequestExeApplicationRev, _run.Dialogs.Single().DialogBoxType);
            Assert.Equal("Do you really want to abort the execution of the application?", _run.Dialogs.Single().Text);
            Assert.Equal(0, _run.Ends);
            Assert.Equal(ExeApplicationTermination.NotSet, _run.Run().Termination);

            // On the second screen the first Pause is still answered No, so nothing ends. Only the
            // second Pause, answered YesOk, ends the run with a Pause termination.
            _run.Fire(ScreenChainCmdType.Next);
            _run.Fire(ScreenChainCmdType.Pause);
            Assert.Equal(0, _run.Ends);
            _run.Answer = DialogBoxResult.YesOk;
            _run.Fire(ScreenChainCmdType.Pause);
            Assert.Equal(DialogBoxType.PauseRequestExeApplicationRev, _run.Dialogs.Last().DialogBoxType);
            Assert.Equal(1, _run.Ends);
            var paused = _run.Run();
            Assert.Equal(ExeApplicationTermination.Pause, paused.Termination);

            // A new RunDriver has a fresh core and an empty Shown list, so Single proves the
            // resumed run shows exactly one screen: the one where it was paused.
            var resume = new RunDriver(_w.Repo);
            resume.Core.SetExeApplicationRevToResume(paused, resume.Params(_w.App));
            resume.Core.StartRun();
            Assert.Equal(_w.ScreenAt(1).Id, resume.Shown.Single().ScreenId);
            resume.Fire(ScreenChainCmdType.Abort);
            Assert.Equal(1, resume.Ends);
            Assert.Equal(ExeApplicationTermination.Abort, resume.Run().Termination);
            // The run now has two epochs: the one before the pause and the one opened by resuming.
            Assert.Equal(2, resume.Run().ListExeRunEpochId.Count);

            // Deleting the run also removes its epochs, so the first epoch's id no longer
            // resolves.
            Assert.True(resume.Core.DeleteExeApplicationRev(resume.Run()));
            Assert.Empty(_w.Repo.ExecResult.GetListExeApplicationRev());
            Assert.Null(_w.Repo.ExecResult.FindExeRunEpochById(paused.ListExeRunEpochId[0]));
        }

        [Fact]
        public void Editor_test_run_of_one_screen_records_its_input()
        {
            // Runs one screen alone, as the editor tests a screen, without starting a whole run
            // through StartRun.
            var screen = _w.ScreenAt(1);
            // A combo box whose data table is not chosen yet still runs, with no item.
            var designStep = _w.StepAt(screen, 0);
            // The new combo box goes into the first place of the step; the two out values are not
            // needed here.
            _w.Core.CreateComponentByName(designStep, "cbNew", ComponentType.Combobox, designStep.ListUIComponentStepItemPlace[0].StepItemPlace, out _, out _);
            // The run record and its epoch are built directly with ExecBuilder, and the screen
            // content is then built for the second screen within that epoch.
            var builder = new ExecBuilder(_w.Repo);
            var exeParams = _run.Params(_w.App);
            builder.BuildExeApplicationRev(_w.App, _w.AppRev, exeParams, out _, out ExeApplicationRevRunEpoch epoch);
            var exeScreen = builder.BuildExeScreenContent(epoch, new ScreenInAppRev(_w.AppRev.Id, screen.Id, 0));
            // The revision and parameters are set on the core before the prebuilt screen is
            // started, in the same order RunDriver.Start uses for a full run.
            _run.Core.SetApplicationRevToExecute(_w.AppRev, exeParams);
            _run.Core.StartExeScreen_Editor(exeScreen);

            var step = _run.Steps(exeScreen).Single();
            Assert.Empty(RunDriver.Find<ExeUIComboBox>(step.ExeUIContainer, "cbNew").ListExeDataTableRow);
            _run.Core.DoActionUITextBoxInput(RunDriver.Find<ExeUITextBox>(step.ExeUIContainer, "tbUserName"), new LinkToExeStep(step), "Ann");
            Assert.Equal("Ann", RunDriver.Find<ExeUITextBox>(_w.Repo.ExecResult.FindExeStepById(step.Id).ExeUIContainer, "tbUserName").Text);
            // Exactly one action is recorded on the stored screen: the single text input.
            Assert.Single(_w.Repo.ExecResult.FindExeScreenById(exeScreen.Id).ListAction);
        }

        [Fact]
        public void A_finished_run_is_exported_as_csv_and_json()
        {
            // A run through both screens, with a name typed on the second and ended normally,
            // gives the exporters one finished run to write.
            _run.Start(_w.App, _w.AppRev);
            _run.Fire(ScreenChainCmdType.Next);
            var step = Step(1, 0);
            _run.Core.DoActionUITextBoxInput(RunDriver.Find<ExeUITextBox>(step.ExeUIContainer, "tbUserName"), new LinkToExeStep(step), "Bob");
            _run.Fire(ScreenChainCmdType.End);

            // The exporters join folder and file name with a backslash, Windows' separator; here
            // the file lands beside the folder, under a name that starts with it.
            string folder = RepoFixture.NewTempFolder();
            string pathName = Path.Combine(folder, "out");
            var exporter = _run.Core.ExecResultExporter;
            var afternoonRun = _run.Run();
            // The begin time is set to a known afternoon time so the CSV start-date line can be
            // compared exactly. The hour appears in 24-hour form with no separators, so 15:30:00
            // becomes 153000.
            afternoonRun.DTBegin = new DateTime(2026, 1, 1, 15, 30, 0);
            Assert.True(exporter.ExportExecResult(ExecResultExportType.Csv, pathName, _w.App, _w.AppRev, afternoonRun));
            // The JSON export gets the run read again from the store, so only the CSV check
            // depends on the begin time set above.
            Assert.True(exporter.ExportExecResult(ExecResultExportType.Json, pathName, _w.App, _w.AppRev, _run.Run()));

            // Single also proves that each export wrote exactly one file of its type.
            var csv = File.ReadAllLines(Directory.GetFiles(folder, "out*exec-result_*.csv").Single());
            Assert.Contains("application name:;My App", csv);
            Assert.Contains("Termination:;Normal", csv);
            Assert.Contains("Execution start date:;2026-01-01_153000", csv);
            Assert.Contains(csv, line => line.Contains("tbUserName") && line.Contains("Bob"));

            var json = JObject.Parse(File.ReadAllText(Directory.GetFiles(folder, "out*exec-result_*.json").Single()));
            // Collects the Text of every UITextBox property anywhere in the tree, whatever nesting
            // the exporter uses.
            var texts = json.Descendants().OfType<JProperty>().Where(p => p.Name == "UITextBox").Select(p => (string)p.Value["Text"]);
            Assert.Contains("Bob", texts);
            Assert.Contains(json.Descendants().OfType<JProperty>(), p => p.Name == "ExeUIGrid2Col1Line");
        }
    }
}
