/*
 * Stores screen chain models, screen models and step models in three in-memory lists. Saves assign
 * a new GUID Id and append without checking for duplicate names, so name lookups return the first
 * one saved. Screen and screen chain names match ignoring case with the invariant culture, while
 * step model names match case-sensitively.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melrivo.DataModel;
using Melrivo.Reposit.Contract;

namespace Melrivo.Reposit.InMemory
{
    public class ModelsMgrInMemory : IModelsMgr
    {
        private List<ScreenChainModel> _listScreenChainModel = new List<ScreenChainModel>();
        private List<ScreenModel> _listScreenModel = new List<ScreenModel>();
        private List<StepModel> _listStepModel = new List<StepModel>();

        #region Save
        public bool SaveScreenChainModel(ScreenChainModel scModel)
        {
            scModel.Id = Guid.NewGuid().ToString();
            _listScreenChainModel.Add(scModel);
            return true;
        }
        public bool SaveScreenModel(ScreenModel screenModel)
        {
            screenModel.Id = Guid.NewGuid().ToString();
            _listScreenModel.Add(screenModel);
            return true;
        }

        public bool SaveStepModel(StepModel stepModel)
        {
            stepModel.Id = Guid.NewGuid().ToString();
            _listStepModel.Add(stepModel);
            return true;
        }
        #endregion

        #region Get after save
        /// <summary>
        /// Returns the live list itself, so later saves show up through the same reference.
        /// </summary>
        public IEnumerable<StepModel> GetListStepModel()
        {
            return _listStepModel;
        }
        public IEnumerable<ScreenChainModel> GetListScreenChainModel()
        {
            return _listScreenChainModel;
        }

        public ScreenModel FindScreenModelByName(string name)
        {
            // Example: "Login" and "LOGIN" match here, but FindStepModelByName treats them as
            // different names.
            return _listScreenModel.Where(sm => sm.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
        }

        public ScreenChainModel FindScreenChainModelByName(string name)
        {
            return _listScreenChainModel.Where(sm => sm.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
        }

        public ScreenModel FindScreenModelById(string screenModelId)
        {
            return _listScreenModel.Where(s => s.Id.Equals(screenModelId)).FirstOrDefault();
        }

        public StepModel FindStepModelByName(string name)
        {
            return _listStepModel.Where(s => s.Name.Equals(name)).FirstOrDefault();
        }

        public StepModel FindStepModelById(string stepModelId)
        {
            return _listStepModel.Where(s => s.Id.Equals(stepModelId)).FirstOrDefault();
        }
        #endregion
    }
}
