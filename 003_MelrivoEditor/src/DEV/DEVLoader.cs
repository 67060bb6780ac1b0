/*
 * Fills the repository with demo content. CreateContent looks up the default project by name, then
 * has EditorBuilderHelper create an edit application named "My App" with its first revision. The
 * bin application and revision are then fetched by the ids on those edit objects and passed to
 * DEVContentBuilder, which adds the content. Both helpers are built in the constructor over the
 * controller's repository, so PrirevelReposit must already be set when DEVLoader is created.
 */
namespace Melrivo.Editor.DEV
{
  using Melrivo.DataModel;
  using Melrivo.DataModel.Edit;
  using Melrivo.Editor.Controllers;
  using Melrivo.Editor.Core;
  using System;
  using Application = Melrivo.DataModel.Application;

  public class DEVLoader
  {
    private IAppController _appCtrl;
    private EditorBuilderHelper _builderHelper;
    private Melrivo.Core.Common.DEV.DEVContentBuilder _devContentBuilder;

    public DEVLoader(IAppController appCtrl)
    {
      _appCtrl = appCtrl;
      _builderHelper = new EditorBuilderHelper(_appCtrl.PrirevelReposit);
      _devContentBuilder = new Melrivo.Core.Common.DEV.DEVContentBuilder(_appCtrl.PrirevelReposit);
    }

    public void CreateContent()
    {
      // The demo application goes into the default project; the lookup result is
      // passed on without a check.
      var editProject = _appCtrl.PrirevelReposit.EditMgr.FindProjectByName(DataModelDef.ProjectNameDefault);

      CreateApplication_MyApp(editProject);
    }

    /// <summary>
    /// Creates a project named "MyOtherPrj", saves it through EditMgr, and returns the same
    /// instance.
    /// </summary>
    private Project CreateProject_MyPrj()
    {
      var editProject = new Project();
      editProject.Name = "MyOtherPrj";

      _appCtrl.PrirevelReposit.EditMgr.SaveProject(editProject);
      return editProject;
    }

    private void CreateApplication_MyApp(Project editProject)
    {
      EditApplication editApplication;
      EditApplicationRev editApplicationRev;

      _builderHelper.CreateEditApplication(editProject, "My App", out editApplication, out editApplicationRev);

      // The edit objects carry only the ids; the matching records are looked up in BinMgr because
      // those are what the content builder takes.
      var application = _appCtrl.PrirevelReposit.BinMgr.FindApplicationById(editApplication.ApplicationId);
      var applicationRev = _appCtrl.PrirevelReposit.BinMgr.FindApplicationRevById(editApplicationRev.ApplicationRevId);

      _devContentBuilder.CreateApplicationContent_MyApp(application, applicationRev);
    }
    
  }
}
