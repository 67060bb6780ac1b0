/*
 * Builds the launcher's run view model over a LauncherCore and drives it only through view-model
 * objects: button commands, a text box's Text setter, and a dialog that answers with a value the
 * test sets. Helpers flatten the tree of component view models so a test can find a label, combo
 * box, text box or button by type and name, wherever the layout placed it. The checks then compare
 * what the view shows with what the core saved in the store.
 */
using System.Collections.Generic;
using System.Linq;
using Melrivo.Core.Common.DEV;
using Melrivo.DataModel;
using Melrivo.Launcher.Core;
using Melrivo.Launcher.ViewModels;
using MoellonToolkit.CommonDlgs.Defs;
using Xunit;

namespace Melrivo.Tests
{
    /// <summary>
    /// The launcher's run view model with its builders, joined as its controller's
    /// ShowViewStartRunApplication joins them, on a store with the launcher's sample application.
    /// </summary>
    public class LauncherRunViewModelTests
    {
        /// <summary>
        /// Walks the tree depth first, parent before children, over the three container kinds.
        /// Empty slots, such as an unused dock side, are dropped by the null check on entry, and
        /// any other component kind ends the recursion.
        /// </summary>
        private static IEnumerable<UIComponentBaseVM> All(UIComponentBaseVM vm)
        {
            if (vm == null) return new UIComponentBaseVM[0];
            var children = new List<UIComponentBaseVM>();
            if (vm is UIDockPanelVM dock) children.AddRange(new[] { dock.Top, dock.Bottom, dock.Left, dock.Right, dock.Center });
            if (vm is UIStackPanelVM stack) children.AddRange(stack.ColComponentVM);
            if (vm is UIGrid2Col1LineVM grid) children.AddRange(new[] { grid.ComponentLeftVM, grid.ComponentRightVM });
            return new[] { vm }.Concat(children.SelectMany(All));
        }

        /// <summary>
        /// Single throws if the shown tree has no button with that name or more than one, so a
        /// missing command fails the test.
        /// </summary>
        private static UIButtonVM Button(UCRunApplicationVM vm, string command)
        {
            return All(vm.ContentVM).OfType<UIButtonVM>().Single(b => b.ExeUIButton.Name == command);
        }

        /// <summary>
        /// The screen and step builders share one CommonVMBuilder. The screen-chain builder gets
        /// the core's button handler, so pressing a bar button reaches DoActionUIButtonIsFired.
        /// </summary>
        private static UCRunApplicationVM RunVM(LauncherCore core, ICommonDlg dlg)
        {
            var common = new CommonVMBuilder(core);
            return new UCRunApplicationVM(dlg, core, new ScreenVMBuilder(core, common),
                new ScreenChainVMBuilder(core.DoActionUIButtonIsFired, common), new StepVMBuilder(core, common));
        }

        [Fact]
        public void A_run_shows_its_screen_takes_input_goes_next_and_is_aborted_through_the_dialog()
        {
            var repo = RepoFixture.NewLiteDB();
            // CreateContent adds the sample as the launcher does at first start, so the store
            // holds exactly one application.
            new DEVContentBuilder(repo).CreateContent();
            var app = repo.BinMgr.GetListApplication().Single();
            var core = new LauncherCore(repo);
            core.Init();
            var dlg = new AnsweringDlg { Answer = CommonDlgResult.Yes };
            var vm = RunVM(core, dlg);
            // Building the view model asks no question.
            Assert.Empty(dlg.Asked);
            int ends = 0;
            vm.ActionExecutionEnds = () => ends++;

            var exeParams = new RunDriver(repo).Params(app);
            core.SetApplicationRevToExecute(repo.BinMgr.GetLastApplicationRev(app), exeParams);
            vm.StartRun();
            Assert.Equal("Aimez-vous les chiens?", All(vm.ContentVM).OfType<UILabelVM>().First().Text);
            Assert.Equal(3, All(vm.ContentVM).OfType<UIComboBoxVM>().Single().ColItems.Count);

            // btn3_No refuses the abort, so the run goes on and ActionExecutionEnds is not called.
            dlg.Answer = CommonDlgResult.btn3_No;
            Button(vm, "Abort").Cmd.Execute(null);
            Assert.Equal(0, ends);

            Button(vm, "Next").Cmd.Execute(null);
            var textBox = All(vm.ContentVM).OfType<UITextBoxVM>().Single();
            // Setting Text on the view model is enough for the input to reach the stored step; no
            // command is run.
            textBox.Text = "Bob";
            var run = repo.ExecResult.GetListExeApplicationRev().Single();
            // The latest screen by start time in the run's only epoch is the second screen, shown
            // by Next.
            var screen = repo.ExecResult.FindLastExeScreenByDTBegin(run.ListExeRunEpochId.Single());
            var step = repo.ExecResult.FindExeStepById(screen.ListExeStepId.Single());
            Assert.Equal("Bob", RunDriver.Find<ExeUITextBox>(step.ExeUIContainer, "tbUserName").Text);

            // The pause keeps the next screen's start time apart from the previous one, as
            // RunDriver.Fire does.
            System.Threading.Thread.Sleep(20);
            Button(vm, "Prev").Cmd.Execute(null);
            dlg.Answer = CommonDlgResult.Yes;
            Button(vm, "Abort").Cmd.Execute(null);
            // Both questions came from Abort; Next and Prev ask nothing.
            Assert.Equal(2, dlg.Asked.Count);
            Assert.Equal(1, ends);
            Assert.Equal(ExeApplicationTermination.Abort, repo.ExecResult.GetListExeApplicationRev().Single().Termination);
            Assert.Equal(RunStage.Ready, core.CurrRunStage);
        }

        [Fact]
        public void After_a_confirmed_pause_the_launcher_is_at_rest_and_the_run_stays_paused()
        {
            var w = new SampleWorld(RepoFixture.NewLiteDB());
            // The first screen gets the bar with Pause, so Pause is there as soon as the run
            // starts.
            w.Core.CreateScreenChainForScreen(w.ScreenAt(0), w.Repo.ModelsMgr.FindScreenChainModelByName(DataModelDef.ScreenChainModelType.BuiltIn_NextPauseAbort.ToString()));
            var core = new LauncherCore(w.Repo);
            core.Init();
            var vm = RunVM(core, new AnsweringDlg { Answer = CommonDlgResult.Yes });
            vm.ActionExecutionEnds = () => { };
            core.SetApplicationRevToExecute(w.AppRev, new RunDriver(w.Repo).Params(w.App));
            vm.StartRun();

            // The dialog answers Yes, so the pause is confirmed and the run ends.
            Button(vm, "Pause").Cmd.Execute(null);
            // The launcher's Exit reads this stage: only Ready asks the plain question and leaves
            // the paused run as it is.
            Assert.Equal(RunStage.Ready, core.CurrRunStage);
            Assert.Equal(ExeApplicationTermination.Pause, w.Repo.ExecResult.GetListExeApplicationRev().Single().Termination);
        }
    }
}
