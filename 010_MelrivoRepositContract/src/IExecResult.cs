using System.Collections.Generic;
using Melrivo.DataModel;

namespace Melrivo.Reposit.Contract
{
    /// <summary>
    /// Recorded runs: application revisions, their params, run epochs, screens and steps.
    /// </summary>
    public interface IExecResult
    {
        IEnumerable<ExeApplicationRev> GetListExeApplicationRev();
        ExeApplicationRevRunEpoch FindExeRunEpochById(string id);
        ExeApplicationRevRunEpoch FindLastExeRunEpochOfExeApplicationRevByDTBegin(string id);
        ExeScreen FindExeScreenById(string id);
        ExeScreen FindPrevExeScreenByDTBegin(ExeApplicationRev exeApplicationRev, ExeScreen exeScreen);
        ExeScreen FindPrevExeScreenSameScreen(ExeApplicationRev exeApplicationRev, ExeScreen exeScreen);
        ExeScreen FindLastExeScreenByScreenId(ExeApplicationRev exeApplicationRev, string screenId);
        ExeScreen FindLastExeScreenByDTBegin(string exeRunEpochId);
        ExeStep FindExeStepById(ExeApplicationRev exeApplicationRev, string exeScreenId, string stepId);
        ExeStep FindExeStepByIdInScreen(string exeScreenId, string exeStepId);
        ExeStep FindExeStepById(string id);

        void SaveExeApplicationRev(ExeApplicationRev exeApplicationRev);
        void SaveExeApplicationRevParams(ExeApplicationRevParams exeApplicationRevParams);
        void UpdateExeApplicationRev(ExeApplicationRev exeApplicationRev);
        bool RemoveExeApplicationRev(ExeApplicationRev exeApplicationRev);
        void SaveExeRunEpoch(ExeApplicationRevRunEpoch exeRunEpoch);
        void UpdateExeRunEpoch(ExeApplicationRevRunEpoch exeRunEpoch);
        bool RemoveExeApplicationRevRunEpoch(ExeApplicationRevRunEpoch exeRunEpoch);
        void SaveExeScreen(ExeScreen exeScreen);
        void UpdateExeScreen(ExeScreen exeScreen);
        void SaveExeStep(ExeStep exeStep);
        void UpdateExeStep(ExeStep exeStep);
        void RemoveExeStep(ExeStep exeStep);
    }
}
