using System.Collections.Generic;
using Melrivo.DataModel;

namespace Melrivo.Reposit.Contract
{
    /// <summary>
    /// Screen chain, screen and step models.
    /// </summary>
    public interface IModelsMgr
    {
        bool SaveScreenChainModel(ScreenChainModel scModel);
        bool SaveScreenModel(ScreenModel screenModel);
        bool SaveStepModel(StepModel stepModel);

        IEnumerable<StepModel> GetListStepModel();
        IEnumerable<ScreenChainModel> GetListScreenChainModel();
        ScreenModel FindScreenModelByName(string name);
        ScreenChainModel FindScreenChainModelByName(string name);
        StepModel FindStepModelByName(string name);
        StepModel FindStepModelById(string stepModelId);
    }
}
