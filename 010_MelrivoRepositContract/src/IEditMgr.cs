using System.Collections.Generic;
using Melrivo.DataModel;
using Melrivo.DataModel.Edit;

namespace Melrivo.Reposit.Contract
{
    /// <summary>
    /// The editor's projects and edited applications, beside all that the bin manager holds.
    /// </summary>
    public interface IEditMgr : IBinMgr
    {
        Project FindProjectByName(string name);
        EditApplication FindEditApplicationByName(Project project, string appName);
        IEnumerable<EditApplication> GetListEditApplication(Project project);
        EditApplicationRev GetLastEditApplicationRev(EditApplication editApplication);

        bool SaveProject(Project project);
        bool UpdateProject(Project project);
        bool SaveEditApplication(EditApplication editApplication);
        bool SaveEditApplicationRev(EditApplicationRev appRev);
        bool UpdateEditApplication(EditApplication editAppli);
        bool RemoveEditApplication(Project project, EditApplication editApplication);
    }
}
