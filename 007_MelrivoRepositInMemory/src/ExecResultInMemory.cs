/*
 * Records execution results in memory in separate lists linked by id strings: application revision
 * runs, their parameters, run epochs, screens visited and steps taken. An execution application
 * revision lists its epoch ids in ListExeRunEpochId, screens carry ExeRunEpochId and ScreenId, and
 * steps carry ExeScreenId and StepId. Screen queries filter through that epoch list so they stay
 * within one revision. Time-based lookups sort by DTBegin and take the last match. Saving or
 * updating a step also walks its UI component tree and gives each component without an Id a fresh
 * GUID.
 */
using Melrivo.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using Melrivo.Reposit.Contract;

namespace Melrivo.Reposit.InMemory
{
    public class ExecResultInMemory : IExecResult
    {
        private List<ExeApplicationRev> _listExeApplicationRev = new List<ExeApplicationRev>();
        private List<ExeApplicationRevParams> _listExeApplicationRevParams = new List<ExeApplicationRevParams>();
        private List<ExeApplicationRevRunEpoch> _listExeRunEpoch = new List<ExeApplicationRevRunEpoch>();
        private List<ExeScreen> _listExeScreen = new List<ExeScreen>();
        private List<ExeStep> _listExeStep = new List<ExeStep>();

        #region Find and list Edit
        public IEnumerable<ExeApplicationRev> GetListExeApplicationRev()
        {
            return _listExeApplicationRev;
        }

        public ExeApplicationRevRunEpoch FindExeRunEpochById(string id)
        {
            return _listExeRunEpoch.Where(re => re.Id.Equals(id)).FirstOrDefault();
        }

        public ExeApplicationRevRunEpoch FindLastExeRunEpochOfExeApplicationRevByDTBegin(string id)
        {
            // OrderBy is a stable sort, so among epochs with equal DTBegin the last one saved is
            // returned. Example: epochs at 10:00 and 10:05 for this id and one at 10:07 for
            // another id give the 10:05 epoch.
            return _listExeRunEpoch.OrderBy(re => re.DTBegin).Where(r => r.ExeApplicationRevId.Equals(id)).LastOrDefault();
        }

        public ExeScreen FindExeScreenById(string id)
        {
            return _listExeScreen.Where(s => s.Id.Equals(id)).FirstOrDefault();
        }

        public ExeScreen FindPrevExeScreenByDTBegin(ExeApplicationRev exeApplicationRev, ExeScreen exeScreen)
        {
            // Latest screen that began strictly earlier within any epoch of this application
            // revision; an equal DTBegin does not count.
            return _listExeScreen.OrderBy(ps => ps.DTBegin).Where(p => p.DTBegin < exeScreen.DTBegin && exeApplicationRev.ListExeRunEpochId.Contains(p.ExeRunEpochId)).LastOrDefault();
        }
        public ExeScreen FindPrevExeScreenSameScreen(ExeApplicationRev exeApplicationRev, ExeScreen exeScreen)
        {
            // Works like the previous query but also requires the same ScreenId, which finds the
            // earlier visit of this same screen. A visit that began at exactly the same instant is
            // not returned.
            return _listExeScreen.OrderBy(exeS => exeS.DTBegin).
                Where(es => es.DTBegin < exeScreen.DTBegin && es.ScreenId.Equals(exeScreen.ScreenId) && exeApplicationRev.ListExeRunEpochId.Contains(es.ExeRunEpochId)).
                LastOrDefault();
        }

        public ExeScreen FindLastExeScreenByScreenId(ExeApplicationRev exeApplicationRev, string screenId)
        {
            // Has no time bound: it returns the latest visit of the screen across all epochs of
            // the revision, with ties going to the last one saved.
            return _listExeScreen.OrderBy(exeS => exeS.DTBegin).Where(es => es.ScreenId.Equals(screenId) && exeApplicationRev.ListExeRunEpochId.Contains(es.ExeRunEpochId)).LastOrDefault();
        }

        public ExeScreen FindLastExeScreenByDTBegin(string exeRunEpochId)
        {
            // Scoped to a single epoch by its id rather than to a whole revision.
            return _listExeScreen.OrderBy(es => es.DTBegin).Where(s => s.ExeRunEpochId.Equals(exeRunEpochId)).LastOrDefault();
        }

        public ExeStep FindExeStepById(ExeApplicationRev exeApplicationRev, string exeScreenId, string stepId)
        {
            // Matches step id and screen id together, so the same step id in different screens
            // stays distinct; FindExeStepByIdInScreen applies the same test.
            return _listExeStep.Where(es => (es.StepId.Equals(stepId) && es.ExeScreenId.Equals(exeScreenId))).FirstOrDefault();
        }

        public ExeStep FindExeStepByIdInScreen(string exeScreenId, string exeStepId)
        {
            return _listExeStep.Where(es => (es.ExeScreenId.Equals(exeScreenId) && es.StepId.Equals(exeStepId))).FirstOrDefault();
        }
        public ExeStep FindExeStepById(string id)
        {
            return _listExeStep.Where(s => s.Id.Equals(id)).FirstOrDefault();
        }
        #endregion

        #region Save results
        public void SaveExeApplicationRev(ExeApplicationRev exeApplicationRev)
        {
            // Any existing Id is replaced, so saving the same object twice adds two entries.
            exeApplicationRev.Id = Guid.NewGuid().ToString();
            _listExeApplicationRev.Add(exeApplicationRev);
        }

        public void SaveExeApplicationRevParams(ExeApplicationRevParams exeApplicationRevParams)
        {
            exeApplicationRevParams.Id = Guid.NewGuid().ToString();
            _listExeApplicationRevParams.Add(exeApplicationRevParams);
        }

        public void UpdateExeApplicationRev(ExeApplicationRev exeResRawApplicationRev)
        {
            
        }

        public bool RemoveExeApplicationRev(ExeApplicationRev exeApplicationRev)
        {
            _listExeApplicationRev.Remove(exeApplicationRev);
            return true;
        }

        public void SaveExeRunEpoch(ExeApplicationRevRunEpoch rawRunEpoch)
        {
            rawRunEpoch.Id = Guid.NewGuid().ToString();
            _listExeRunEpoch.Add(rawRunEpoch);
        }

        public void UpdateExeRunEpoch(ExeApplicationRevRunEpoch rawRunEpoch)
        {

        }

        public bool RemoveExeApplicationRevRunEpoch(ExeApplicationRevRunEpoch exeRunEpoch)
        {
            _listExeRunEpoch.Remove(exeRunEpoch);
            return true;
        }

        public void SaveExeScreen(ExeScreen exeScreen)
        {
            // The screen chain gets its own fresh GUID before the screen does, on every save.
            if (exeScreen.ExeScreenChain != null)
                exeScreen.ExeScreenChain.Id = Guid.NewGuid().ToString();
            exeScreen.Id = Guid.NewGuid().ToString();
            _listExeScreen.Add(exeScreen);
        }

        public void UpdateExeScreen(ExeScreen exeScreen)
        {
            // Unlike step components, the chain Id is regenerated on every update, so an Id read
            // before the update no longer matches afterwards.
            if (exeScreen.ExeScreenChain != null)
                exeScreen.ExeScreenChain.Id = Guid.NewGuid().ToString();
        }

        public void SaveExeStep(ExeStep exeStep)
        {
            // Component ids are assigned before the step's own Id, and SetIdToComponent returns at
            // once for a null container.
            SetIdToComponent(exeStep.ExeUIContainer);
            exeStep.Id = Guid.NewGuid().ToString();
            _listExeStep.Add(exeStep);
        }

        public void UpdateExeStep(ExeStep exeStep)
        {
            // Only components that still have no Id receive one here; ids set earlier are kept.
            SetIdToComponent(exeStep.ExeUIContainer);

        }

        public void RemoveExeStep(ExeStep exeStep)
        {
            _listExeStep.Remove(exeStep);
        }

        #endregion

        /// <summary>
        /// Walks the tree depth first: null is ignored, a null Id is filled, and containers recurse
        /// through SetIdToContainer. Example: a dock panel whose center slot holds a stack panel
        /// with two components gets four ids if none were set, and empty dock slots are skipped.
        /// </summary>
        private void SetIdToComponent(ExeUIComponentBase exeUIComponent)
        {
            if (exeUIComponent == null)
                return;

            if (exeUIComponent.Id == null)
                exeUIComponent.Id = Guid.NewGuid().ToString();

            if (exeUIComponent is ExeUIContainerBase)
            {
                SetIdToContainer((ExeUIContainerBase)exeUIComponent);
            }
        }
        private void SetIdToContainer(ExeUIContainerBase exeUIContainer)
        {
            // Children are visited only for these three container types; any other container gets
            // its own Id, but its contents are left as they are.
            if (exeUIContainer is ExeUIStackPanel)
            {
                // A null ListUIComponent would throw here, while null entries inside it are passed
                // over by SetIdToComponent.
                foreach (ExeUIComponentBase exeUIComponent in ((ExeUIStackPanel)exeUIContainer).ListUIComponent)
                    SetIdToComponent(exeUIComponent);
            }
            else if (exeUIContainer is ExeUIDockPanel)
            {
                SetIdToComponent(((ExeUIDockPanel)exeUIContainer).UIComponentBottom);
                SetIdToComponent(((ExeUIDockPanel)exeUIContainer).UIComponentCenter);
                SetIdToComponent(((ExeUIDockPanel)exeUIContainer).UIComponentLeft);
                SetIdToComponent(((ExeUIDockPanel)exeUIContainer).UIComponentRight);
                SetIdToComponent(((ExeUIDockPanel)exeUIContainer).UIComponentTop);
            }
            else if (exeUIContainer is ExeUIGrid2Col1Line)
            {
                SetIdToComponent(((ExeUIGrid2Col1Line)exeUIContainer).UIComponentLeft);
                SetIdToComponent(((ExeUIGrid2Col1Line)exeUIContainer).UIComponentRight);
            }
        }
    }
}
