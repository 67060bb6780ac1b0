/*
 * Builds a store holding one paused and one finished run of the sample, registers a
 * LauncherTestController so RunnerStartVM finds the store, core and dialogs through
 * AppCtrlLocator, and then drives the start lists. A refresh must select the only application and
 * raise that change, and the lists' delete commands act only when the dialog answers Yes.
 */
using System.Collections.Generic;
using System.Linq;
using Melrivo.DataModel;
using Melrivo.Launcher.Controllers;
using Melrivo.Launcher.ViewModels;
using MoellonToolkit.CommonDlgs.Defs;
using Xunit;

namespace Melrivo.Tests
{
    /// <summary>
    /// The launcher's start lists, as RunnerStartVM makes and refreshes them, on a store with one
    /// paused and one finished run of the sample application.
    /// </summary>
    public class LauncherStartViewModelTests
    {
        [Fact]
        public void The_lists_select_the_first_application_on_refresh_and_delete_a_run_only_on_yes()
        {
            var w = new SampleWorld(RepoFixture.NewLiteDB());
            // The first screen gets a Pause button so the first run can be paused right there.
            w.Core.CreateScreenChainForScreen(w.ScreenAt(0), w.Repo.ModelsMgr.FindScreenChainModelByName(DataModelDef.ScreenChainModelType.BuiltIn_NextPauseAbort.ToString()));
            var run = new RunDriver(w.Repo);
            // The same core runs twice: the first run pauses on its first screen, and the second
            // ends normally from the second screen.
            run.Start(w.App, w.AppRev);
            run.Fire(ScreenChainCmdType.Pause);
            run.Start(w.App, w.AppRev);
            run.Fire(ScreenChainCmdType.Next);
            run.Fire(ScreenChainCmdType.End);
            var dlg = new AnsweringDlg();
            // Registered before RunnerStartVM is made, since the start lists read their controller
            // through AppCtrlLocator.
            AppCtrlLocator.Instance.SetAppController(new LauncherTestController(w.Repo, dlg, run.Core));

            var start = new RunnerStartVM();
            var raised = new List<string>();
            // The handler is attached before Refresh so the change raised during it is recorded.
            start.ApplicationModelsVM.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            start.Refresh();
            Assert.Contains("SelectedApplicationDescVM", raised);
            Assert.Same(start.ApplicationModelsVM.ListApplicationDescVM.Single(), start.ApplicationModelsVM.SelectedApplicationDescVM);

            var finished = start.AppliExecutionResultsVM;
            var paused = start.PausedAppliExecutionVM;
            finished.SelectedExeApplicationRevFinishedVM = finished.ListExeApplicationRevFinishedVM.Single();
            paused.SelectedExeApplicationRevPausedVM = paused.ListExeApplicationRevPausedVM.Single();
            // With No, both deletes are refused and both runs stay stored.
            dlg.Answer = CommonDlgResult.btn3_No;
            finished.DeleteExecResultCmd.Execute(null);
            paused.DeletePausedExecutionCmd.Execute(null);
            Assert.Equal(2, w.Repo.ExecResult.GetListExeApplicationRev().Count());

            dlg.Answer = CommonDlgResult.Yes;
            finished.DeleteExecResultCmd.Execute(null);
            // Only the finished run is gone; the paused one stays until its own delete.
            Assert.Equal(ExeApplicationTermination.Pause, w.Repo.ExecResult.GetListExeApplicationRev().Single().Termination);
            paused.DeletePausedExecutionCmd.Execute(null);
            Assert.Empty(w.Repo.ExecResult.GetListExeApplicationRev());
            // Deleted runs leave the lists as well as the store.
            Assert.Empty(finished.ListExeApplicationRevFinishedVM);
            Assert.Empty(paused.ListExeApplicationRevPausedVM);
        }
    }
}
