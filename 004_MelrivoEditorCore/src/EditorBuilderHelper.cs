/*
 * Extends BuilderHelper with creation of an edit application. It builds an Application and its
 * first revision through the base class, then wraps them in EditApplication and EditApplicationRev
 * and saves each through EditMgr. It links the revision to the application and adds the
 * application id to the project. When the base step fails, nothing is saved and both outputs stay
 * null.
 */
using Melrivo.Core.Common;
using Melrivo.DataModel;
using Melrivo.Reposit.Contract;
using Melrivo.DataModel.Edit;

namespace Melrivo.Editor.Core
{
  public class EditorBuilderHelper : BuilderHelper
  {
    public EditorBuilderHelper(IPrirevelReposit prirevelReposit) : base(prirevelReposit)
    {

    }

    /// <returns>
    /// True  : OK
    /// False :Error
    /// </returns>
    public bool CreateEditApplication(Project project, string appName,
      out EditApplication editApp,
      out EditApplicationRev editAppRev)
    {
      editApp = null;
      editAppRev = null;

      var resAppAndAppRev = CreateApplicationAndFirstRev(appName, out Application app, out ApplicationRev appRev);
      if (!resAppAndAppRev) return false;

      //  Save
      //  1 => EditApplication

      editApp = new EditApplication(project.Id, app);
      PrirevelReposit.EditMgr.SaveEditApplication(editApp);
      editAppRev = new EditApplicationRev(editApp, appRev);
      PrirevelReposit.EditMgr.SaveEditApplicationRev(editAppRev);

      //  Add application to EditApplication
      editApp.AddEditApplicationRev(editAppRev);
      // The application was saved before the revision was attached, so it is saved again here to
      // store the link.
      PrirevelReposit.EditMgr.UpdateEditApplication(editApp);

      //  2 => Project

      project.AddEditApplication(editApp.Id);
      PrirevelReposit.EditMgr.UpdateProject(project);

      return true;
    }



  }
}
