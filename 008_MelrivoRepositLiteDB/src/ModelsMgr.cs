/*
 * Looks up, lists and saves screen chain, screen and step models in the LiteDB engine held by the
 * shared CoreSystem. Find methods run a filtered query and return the first match, or null when
 * nothing matches. List methods read a whole collection into a list. Save methods give each model
 * a new ObjectId string before inserting it and report failure as false instead of throwing.
 */
using Melrivo.DataModel;
using Melrivo.Reposit.Contract;
using LiteDB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melrivo.Reposit.LiteDB
{
    public class ModelsMgr : IModelsMgr
    {
        private CoreSystem _coreSystem;
        public ModelsMgr(CoreSystem coreSystem)
        {
            _coreSystem = coreSystem;
        }
        public ScreenChainModel FindScreenChainModelByName(string name)
        {
            var query = _coreSystem.DBEngine.Query<ScreenChainModel>();
            // Nothing here stops two models from sharing a Name, so when names repeat this returns
            // whichever document the query yields first.
            return query.Where(scm => scm.Name.Equals(name)).FirstOrDefault();
        }
        public ScreenModel FindScreenModelById(string screenModelId)
        {
            var query = _coreSystem.DBEngine.Query<ScreenModel>();
            return query.Where(scm => scm.Id.Equals(screenModelId)).FirstOrDefault();
        }
        public ScreenModel FindScreenModelByName(string name)
        {
            var query = _coreSystem.DBEngine.Query<ScreenModel>();
            return query.Where(scm => scm.Name.Equals(name)).FirstOrDefault();
        }
        public StepModel FindStepModelById(string stepModelId)
        {
            var query = _coreSystem.DBEngine.Query<StepModel>();
            return query.Where(scm => scm.Id.Equals(stepModelId)).FirstOrDefault();
        }
        public StepModel FindStepModelByName(string name)
        {
            var query = _coreSystem.DBEngine.Query<StepModel>();
            return query.Where(scm => scm.Name.Equals(name)).FirstOrDefault();
        }
       
        public IEnumerable<ScreenChainModel> GetListScreenChainModel()
        {
            var collection = _coreSystem.DBEngine.Query<ScreenChainModel>();
            // ToList runs the query and loads the whole collection into memory.
            return collection.ToList();
        }
        public IEnumerable<StepModel> GetListStepModel()
        {
            var collection = _coreSystem.DBEngine.Query<StepModel>();
            return collection.ToList();
        }
        public bool SaveScreenChainModel(ScreenChainModel scModel)
        {
            try
            {
                // The Id is replaced on every call, so saving the same object twice stores two
                // documents.
                scModel.Id = ObjectId.NewObjectId().ToString();
                _coreSystem.DBEngine.Insert<ScreenChainModel>(scModel);
                return true;
            }
            catch
            {
                // Any exception, including one from assigning the Id, turns into false, and the
                // error details are lost.
                return false;
            }
        }
        public bool SaveScreenModel(ScreenModel screenModel)
        {
            try
            {
                screenModel.Id = ObjectId.NewObjectId().ToString();
                _coreSystem.DBEngine.Insert<ScreenModel>(screenModel);
                return true;
            }
            catch
            {
                return false;
            }
        }
        public bool SaveStepModel(StepModel stepModel)
        {
            try
            {
                stepModel.Id = ObjectId.NewObjectId().ToString();
                _coreSystem.DBEngine.Insert<StepModel>(stepModel);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
