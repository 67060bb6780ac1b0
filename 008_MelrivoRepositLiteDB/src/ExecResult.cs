/*
 * Stores and fetches execution records (application revs, their params, run epochs, screens and
 * steps) through the LiteDB engine held by the shared CoreSystem. Lookups by Id return the first
 * match or null. The "last" and "previous" screen lookups sort by DTBegin in memory and limit
 * results to a rev through its ListExeRunEpochId. Save methods give the object a new ObjectId
 * string before inserting it, while update methods keep the existing Id. Step saves and updates
 * first walk the step's UI component tree and give an Id to each node that lacks one. Failures
 * come back as a plain Exception that carries only the original message.
 */
using Melrivo.DataModel;
using Melrivo.Reposit.Contract;
using LiteDB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melrivo.Reposit.LiteDB
{
    public class ExecResult : IExecResult
    {
        /// <summary>
        /// Set only in the constructor; its DBEngine serves every query, insert, update and delete
        /// in this class.
        /// </summary>
        private CoreSystem _coreSystem;
        public ExecResult(CoreSystem coreSystem)
        {
            _coreSystem = coreSystem;
        }
        public ExeApplicationRevRunEpoch FindExeRunEpochById(string id)
        {
            var query = _coreSystem.DBEngine.Query<ExeApplicationRevRunEpoch>();
            // FirstOrDefault yields null when no stored run epoch has this Id.
            return query.Where(earre => earre.Id.Equals(id)).FirstOrDefault();
        }
        /// <summary>
        /// Sorted ascending by DTBegin, so the last match is the latest run epoch of the rev.
        /// </summary>
        public ExeApplicationRevRunEpoch FindLastExeRunEpochOfExeApplicationRevByDTBegin(string id)
        {
            var query = _coreSystem.DBEngine.Query<ExeApplicationRevRunEpoch>();
            // The rev filter runs inside the LiteDB query, and only the matching epochs are sorted
            // in memory after ToEnumerable. The result is null when the rev has no epochs.
            return query.Where(r => r.ExeApplicationRevId.Equals(id))
                        .ToEnumerable().OrderBy(r => r.DTBegin).LastOrDefault();
        }

        public ExeScreen FindExeScreenById(string id)
        {
            var query = _coreSystem.DBEngine.Query<ExeScreen>();
            return query.Where(es => es.Id.Equals(id)).FirstOrDefault();
        }
        public ExeStep FindExeStepById(ExeApplicationRev exeApplicationRev, string exeScreenId, string stepId)
        {
            var query = _coreSystem.DBEngine.Query<ExeStep>();
            // Matches on the same two fields as FindExeStepByIdInScreen, so for equal screen and
            // step ids both methods return the same document.
            return query.Where(es => es.StepId.Equals(stepId) && es.ExeScreenId.Equals(exeScreenId)).FirstOrDefault();
        }
        public ExeStep FindExeStepById(string id)
        {
            var query = _coreSystem.DBEngine.Query<ExeStep>();
            return query.Where(es => es.Id.Equals(id)).FirstOrDefault();
        }
        public ExeStep FindExeStepByIdInScreen(string exeScreenId, string stepId)
        {
            var query = _coreSystem.DBEngine.Query<ExeStep>();
            return query.Where(es => es.ExeScreenId.Equals(exeScreenId) && es.StepId.Equals(stepId)).FirstOrDefault();
        }
        /// <summary>
        /// Loads every screen into memory before sorting and filtering. Sorting is ascending and
        /// LastOrDefault is taken, so this returns the latest screen of the run.
        /// </summary>
        public ExeScreen FindLastExeScreenByDTBegin(string exeRunEpochId)
        {
            return _coreSystem.DBEngine.Query<ExeScreen>().ToList().OrderBy(es => es.DTBegin).Where(s => s.ExeRunEpochId.Equals(exeRunEpochId)).LastOrDefault();
        }
        public ExeScreen FindLastExeScreenByScreenId(ExeApplicationRev exeApplicationRev, string screenId)
        {
            // exeApplicationRev and its ListExeRunEpochId must be non-null. Example: screens with
            // this ScreenId at 10:00 and 10:07 in the rev's epochs and one at 10:09 in another
            // rev's epoch give the 10:07 screen.
            return _coreSystem.DBEngine.Query<ExeScreen>().ToList().OrderBy(es => es.DTBegin).Where(es => es.ScreenId.Equals(screenId) && exeApplicationRev.ListExeRunEpochId.Contains(es.ExeRunEpochId)).LastOrDefault();
        }
        public IEnumerable<ExeApplicationRev> GetListExeApplicationRev()
        {
            // ToList reads every stored rev into memory, so callers get a finished list rather
            // than a lazy query.
            return _coreSystem.DBEngine.Query<ExeApplicationRev>().ToList();
        }

        /// <summary>
        /// Ascending sort plus LastOrDefault yields the screen right before exeScreen. As in
        /// FindPrevExeScreenSameScreen, the Id check leaves out exeScreen itself, whose stored
        /// DTBegin is cut to the millisecond. The looked-up run epoch is never used.
        /// </summary>
        public ExeScreen FindPrevExeScreenByDTBegin(ExeApplicationRev exeApplicationRev, ExeScreen exeScreen)
        {
            return _coreSystem.DBEngine.Query<ExeScreen>().ToList().OrderBy(es => es.DTBegin).Where(p => p.DTBegin < exeScreen.DTBegin && p.Id != exeScreen.Id && exeApplicationRev.ListExeRunEpochId.Contains(p.ExeRunEpochId)).LastOrDefault();
        }

        public ExeScreen FindPrevExeScreenSameScreen(ExeApplicationRev exeApplicationRev, ExeScreen exeScreen)
        {
            var sortedByExeScreenDTBegin = _coreSystem.DBEngine.Query<ExeScreen>().ToList().OrderBy(es => es.DTBegin);
            // The strict less-than excludes screens that start at the same instant. Example:
            // same-ScreenId screens at 9:00 and 9:30 in the rev, with exeScreen at 10:00, return
            // the 9:30 one; null means this is the first occurrence.
            return sortedByExeScreenDTBegin.Where(es => es.DTBegin < exeScreen.DTBegin && es.ScreenId.Equals(exeScreen.ScreenId) && es.Id != exeScreen.Id && exeApplicationRev.ListExeRunEpochId.Contains(es.ExeRunEpochId)).LastOrDefault();
        }

        public void RemoveExeStep(ExeStep exeStep)
        {
            try
            {
                var exeStepBsonValue = new BsonValue(exeStep.Id);
                // The delete is keyed by the step's Id wrapped as a BsonValue, so exeStep.Id must
                // hold the stored key.
                _coreSystem.DBEngine.Delete<ExeStep>(exeStepBsonValue);
            }
            catch
            {
                throw new Exception("Error!");
            }
        }

        public void SaveExeApplicationRev(ExeApplicationRev applicationRev)
        {
            try
            {
                // The Id is overwritten on every call, so saving the same object twice inserts two
                // documents with different Ids. The other Save methods in this class behave the
                // same way.
                applicationRev.Id = (ObjectId.NewObjectId()).ToString();
                _coreSystem.DBEngine.Insert<ExeApplicationRev>(applicationRev);
            }
            catch (Exception ex)
            {
                // Only the message text is kept; the original exception is not attached as the
                // inner exception.
                throw new Exception("Error!, msg=" + ex.Message);
            }
        }
        public void SaveExeApplicationRevParams(ExeApplicationRevParams exeParams)
        {
            try
            {
                exeParams.Id = (ObjectId.NewObjectId()).ToString();
                _coreSystem.DBEngine.Insert<ExeApplicationRevParams>(exeParams);
            }
            catch (Exception ex)
            {
                throw new Exception("Error!, msg=" + ex.Message);
            }
        }

        public void SaveExeRunEpoch(ExeApplicationRevRunEpoch exeRunEpoch)
        {
            try
            {
                exeRunEpoch.Id = (ObjectId.NewObjectId()).ToString();
                _coreSystem.DBEngine.Insert<ExeApplicationRevRunEpoch>(exeRunEpoch);
            }
            catch (Exception ex)
            {
                throw new Exception("Error!, msg=" + ex.Message);
            }
        }

        public void SaveExeScreen(ExeScreen exeScreen)
        {
            try
            {
                // The chain's Id is set before Insert so the stored screen already carries it.
                if (exeScreen.ExeScreenChain != null)
                    exeScreen.ExeScreenChain.Id = (ObjectId.NewObjectId()).ToString();
                exeScreen.Id = (ObjectId.NewObjectId()).ToString();
                _coreSystem.DBEngine.Insert<ExeScreen>(exeScreen);
            }
            catch (Exception ex)
            {
                throw new Exception("Error!, msg=" + ex.Message);
            }
        }
        public void SaveExeStep(ExeStep exeStep)
        {
            try
            {
                // This must run before Insert so the component Ids are written in the same insert
                // as the step.
                SetIdToComponent(exeStep.ExeUIContainer);

                exeStep.Id = (ObjectId.NewObjectId()).ToString();
                _coreSystem.DBEngine.Insert<ExeStep>(exeStep);
            }
            catch (Exception ex)
            {
                throw new Exception("Error!, msg=" + ex.Message);
            }
        }
        public void UpdateExeApplicationRev(ExeApplicationRev exeApplicationRev)
        {
            try
            {
                // Update finds the document by the object's existing Id, so the object has to come
                // from a save or a lookup.
                _coreSystem.DBEngine.Update<ExeApplicationRev>(exeApplicationRev);
            }
            catch (Exception ex)
            {
                throw new Exception("Error!, msg=" + ex.Message);
            }
        }
        public bool RemoveExeApplicationRev(ExeApplicationRev exeApplicationRev)
        {
            try
            {
                _coreSystem.DBEngine.Delete<ExeApplicationRev>(new BsonValue(exeApplicationRev.Id));
                // Returns true on success; every failure is thrown as an exception, so callers
                // never see false.
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Error!, msg=" + ex.Message);
            }
        }
        public void UpdateExeRunEpoch(ExeApplicationRevRunEpoch exeRunEpoch)
        {
            try
            {
                _coreSystem.DBEngine.Update<ExeApplicationRevRunEpoch>(exeRunEpoch);
            }
            catch (Exception ex)
            {
                throw new Exception("Error!, msg=" + ex.Message);
            }
        }
        public bool RemoveExeApplicationRevRunEpoch(ExeApplicationRevRunEpoch exeRunEpoch)
        {
            try
            {
                _coreSystem.DBEngine.Delete<ExeApplicationRevRunEpoch>(new BsonValue(exeRunEpoch.Id));
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Error!, msg=" + ex.Message);
            }
        }

        public void UpdateExeScreen(ExeScreen exeScreen)
        {
            try
            {
                // Each update gives the chain a fresh Id that replaces the previous one. Step
                // updates differ: they keep existing component Ids.
                if (exeScreen.ExeScreenChain != null)
                    exeScreen.ExeScreenChain.Id = (ObjectId.NewObjectId()).ToString();
                _coreSystem.DBEngine.Update<ExeScreen>(exeScreen);
            }
            catch (Exception ex)
            {
                throw new Exception("Error!, msg=" + ex.Message);
            }
        }
        public void UpdateExeStep(ExeStep exeStep)
        {
            try
            {
                // Only components without an Id receive one, so existing component Ids stay the
                // same across updates and newly added components are given an Id.
                SetIdToComponent(exeStep.ExeUIContainer);
                _coreSystem.DBEngine.Update<ExeStep>(exeStep);
            }
            catch (Exception ex)
            {
                throw new Exception("Error!, msg=" + ex.Message);
            }
        }
        /// <summary>
        /// Null components are skipped. A missing Id is filled in, and containers recurse through
        /// SetIdToContainer, so every reachable node of the tree ends up with an Id.
        /// </summary>
        void SetIdToComponent(ExeUIComponentBase exeUIComponent)
        {
            if (exeUIComponent == null)
                return;
            if (exeUIComponent.Id == null)
                exeUIComponent.Id = (ObjectId.NewObjectId()).ToString();
            var exeUIContainerBase = exeUIComponent as ExeUIContainerBase;
            if (exeUIContainerBase != null)
            {
                SetIdToContainer(exeUIContainerBase);
            }
        }
        /// <summary>
        /// Picks the concrete container type to find its children. Other container types do not
        /// have their children visited.
        /// </summary>
        void SetIdToContainer(ExeUIContainerBase exeUIContainer)
        {

            //  ExeUIStackPanel
            var exeUIStackPanel = exeUIContainer as ExeUIStackPanel;
            if (exeUIStackPanel != null)
            {
                // Each child goes back through SetIdToComponent, so nested containers are walked
                // to any depth.
                foreach (ExeUIComponentBase exeUIComponentBase in exeUIStackPanel.ListUIComponent)
                    SetIdToComponent(exeUIComponentBase);
            }
            else
            {
                var exeUIDockPanel = exeUIContainer as ExeUIDockPanel;
                if (exeUIDockPanel != null)
                {
                    // Empty dock slots are null and return at once in SetIdToComponent.
                    SetIdToComponent(exeUIDockPanel.UIComponentBottom);
                    SetIdToComponent(exeUIDockPanel.UIComponentCenter);
                    SetIdToComponent(exeUIDockPanel.UIComponentLeft);
                    SetIdToComponent(exeUIDockPanel.UIComponentRight);
                    SetIdToComponent(exeUIDockPanel.UIComponentTop);
                }
                else
                {
                    var exeUIGrid2Col1Line = exeUIContainer as ExeUIGrid2Col1Line;
                    if (exeUIGrid2Col1Line != null)
                    {
                        SetIdToComponent(exeUIGrid2Col1Line.UIComponentLeft);
                        SetIdToComponent(exeUIGrid2Col1Line.UIComponentRight);
                    }
                }
            }

        }


    }
}
