/*
 * Walks an application revision's screens in Order sequence and records rule findings in a
 * RunConsistencyApplicationRev. ProcessConsistency creates the result and visits each
 * ScreenInAppRev. For each one, the Screen is fetched from the repository's BinMgr by id.
 * First-screen rules run when Order is 0, last-screen rules run when Order equals the highest
 * Order present, and content rules then check the screen's steps, each fetched by id the same way.
 * Findings go through the AddItem helpers, which attach the screen and, for step findings, the
 * step.
 */
using Melrivo.DataModel;
using Melrivo.Reposit.Contract;
using System;
using System.Linq;

namespace Melrivo.Core.Common
{
    /// <summary>
    /// Checks an application revision before it runs. Every problem found is added to the result,
    /// and any item sets State to Wrong.
    /// </summary>
    public class RunConsistencyMgr
    {
        private IPrirevelReposit _prirevelReposit;

        public RunConsistencyMgr(IPrirevelReposit prirevelReposit)
        {
            _prirevelReposit = prirevelReposit;
        }

        /// <summary>
        /// Both return paths give true, so the return value carries no outcome and callers must
        /// read result.State and its items. State starts Correct and changes only inside the
        /// AddItem helpers.
        /// </summary>
        public bool ProcessConsistency(Application application, ApplicationRev applicationRev, out RunConsistencyApplicationRev result)
        {
            result = new RunConsistencyApplicationRev();
            result.State = RunConsistencyApplicationRevState.Correct;
            // With no screens there is nothing to order or inspect, so one error with a null
            // screen is recorded and the walk stops.
            if (applicationRev.ListScreenInAppRev.Count == 0)
            {
                this.AddItemError(result, RunConsistencyCode.AnyScreenInApplicationRev, null);
                return true;
            }

            // Items therefore come out in screen sequence: Orders 2, 0, 1 are visited as 0, 1, 2.
            foreach (ScreenInAppRev sia in applicationRev.ListScreenInAppRev.OrderBy(sia => sia.Order))
            {
                this.ProcessConsistencyScreen(result, applicationRev, sia);
            }

            return true;
        }

        private void ProcessConsistencyScreen(RunConsistencyApplicationRev result, ApplicationRev applicationRev, ScreenInAppRev screenInAppRev)
        {
            // A ScreenInAppRev holds only the screen id and its position; the definition, with its
            // chain and steps, comes from BinMgr.
            Screen screen = _prirevelReposit.BinMgr.FindScreenById(screenInAppRev.ScreenId);
            // The test is for Order 0 itself, not the smallest Order present, so a revision whose
            // Orders start at 1 gets no first-screen checks.
            if (0 == screenInAppRev.Order)
            {
                this.ProcessConsistencyScreenFirst(result, applicationRev, screen);
            }
            // Max is recomputed for each screen. With Orders 0, 1, 2 only Order 2 gets the
            // last-screen checks, and a single screen at Order 0 gets both the first and the last
            // checks.
            if (applicationRev.ListScreenInAppRev.Max(sia => sia.Order) == screenInAppRev.Order)
            {
                this.ProcessConsistencyScreenLast(result, applicationRev, screen);
            }

            this.ProcessConsistencyScreenContent(result, screen);

        }

        private void ProcessConsistencyScreenFirst(RunConsistencyApplicationRev result, ApplicationRev applicationRev, Screen screen)
        {
            // Every later check reads ScreenChain, so a missing chain is reported once and the
            // rest is skipped.
            if (null == screen.ScreenChain)
            {
                this.AddItemError(result, RunConsistencyCode.Screen_Should_Have_ScreenChain, screen);
                return;
            }
            if (screen.ScreenChain.ListScreenChainCmd.Where(scc => ScreenChainCmdType.Prev == scc.ScreenChainCmdType).Count() > 0)
            {
                this.AddItemError(result, RunConsistencyCode.FirstScreen_ShouldNot_Have_ScreenChain_Cmd_Prev, screen);
            }
            // A lone screen is also the last one and needs no Next, though the Prev rule above has
            // already applied to it.
            if (1 == applicationRev.ListScreenInAppRev.Count)
                return;
            if (screen.ScreenChain.ListScreenChainCmd.Where(scc => ScreenChainCmdType.Next == scc.ScreenChainCmdType).Count() == 0)
            {
                this.AddItemError(result, RunConsistencyCode.FirstScreen_Should_Have_ScreenChain_Cmd_Next, screen);
            }
        }

        private void ProcessConsistencyScreenLast(RunConsistencyApplicationRev result, ApplicationRev applicationRev, Screen screen)
        {
            // A missing chain adds nothing here; for a lone screen the first-screen check has
            // already reported it.
            if (null == screen.ScreenChain)
                return;
            // No screen follows the last one, so any Next command is an error.
            if (screen.ScreenChain.ListScreenChainCmd.Where(scc => ScreenChainCmdType.Next == scc.ScreenChainCmdType).Count() > 0)
            {
                this.AddItemError(result, RunConsistencyCode.LastScreen_ShouldNot_Have_ScreenChain_Cmd_Next, screen);
            }
            // The bar must have End or Goto, or the error is added.
            if (screen.ScreenChain.ListScreenChainCmd.Where(scc => ScreenChainCmdType.End == scc.ScreenChainCmdType).Count() == 0 &&
                screen.ScreenChain.ListScreenChainCmd.Where(scc => ScreenChainCmdType.Goto == scc.ScreenChainCmdType).Count() == 0)
            {
                this.AddItemError(result, RunConsistencyCode.LastScreen_Should_Have_ScreenChain_Cmd_End_Or_Goto, screen);
            }
        }

        /// <summary>
        /// An empty screen is only a warning, but the warning still makes State Wrong.
        /// </summary>
        private void ProcessConsistencyScreenContent(RunConsistencyApplicationRev result, Screen screen)
        {
            if (0 == screen.ListStepInScreen.Count)
            {
                this.AddItemWarning(result, RunConsistencyCode.Screen_Should_Have_OneStep_AtLeast, screen, null);
            }

            // Each step is checked on its own, so a screen with three empty steps gives three
            // warnings.
            foreach (StepInScreen stepInScreen in screen.ListStepInScreen)
            {
                this.ProcessConsistencyStepContent(result, screen, stepInScreen);
            }
        }

        private void ProcessConsistencyStepContent(RunConsistencyApplicationRev result, Screen screen, StepInScreen stepInScreen)
        {
            Step step = _prirevelReposit.BinMgr.FindStepById(stepInScreen.StepId);
            // A step with no component placements gets a warning that carries both the screen and
            // the step.
            if (0 == step.ListUIComponentStepItemPlace.Count)
            {
                this.AddItemWarning(result, RunConsistencyCode.Step_Should_Have_OneComponent_AtLeast, screen, step);
            }

        }

        /// <summary>
        /// Used for screen-level errors: Step stays unset, and screen may be null, as for the
        /// empty-revision error.
        /// </summary>
        private void AddItemError(RunConsistencyApplicationRev result, RunConsistencyCode code, Screen screen)
        {
            RunConsistencyItem item = new RunConsistencyItem(RunConsistencyLevel.Error, code);
            item.Screen = screen;
            result.AddItem(item);
            result.State = RunConsistencyApplicationRevState.Wrong;
        }

        /// <summary>
        /// A warning also sets State to Wrong, so warnings alone stop a revision from passing.
        /// </summary>
        private void AddItemWarning(RunConsistencyApplicationRev result, RunConsistencyCode code, Screen screen, Step step)
        {
            RunConsistencyItem item = new RunConsistencyItem(RunConsistencyLevel.Warning, code);
            item.Screen = screen;
            item.Step = step;
            result.AddItem(item);
            result.State = RunConsistencyApplicationRevState.Wrong;
        }

        private void AddItemError(RunConsistencyApplicationRev result, RunConsistencyCode code, Screen screen, Step step)
        {
            RunConsistencyItem item = new RunConsistencyItem(RunConsistencyLevel.Error, code);
            item.Screen = screen;
            item.Step = step;
            result.AddItem(item);
            result.State = RunConsistencyApplicationRevState.Wrong;
        }
    }
}
