/*
 * Creates the editor's default project in the given store and, unless asked not to, the sample
 * application inside it, then keeps the objects tests need. The application and revision are read
 * back from the store by the ids the edit objects hold. The lookups find screens and steps by
 * their Order value, not by list position.
 */
using System.Linq;
using Melrivo.Core.Common.DEV;
using Melrivo.DataModel;
using Melrivo.DataModel.Edit;
using Melrivo.Editor.Core;
using Melrivo.Reposit.Contract;

namespace Melrivo.Tests
{
    /// <summary>
    /// A seeded store with the editor's default project and the sample application, built as the
    /// editor's controller and DEVLoader do at first start.
    /// </summary>
    public class SampleWorld
    {
        public IPrirevelReposit Repo;
        public PrirevelEditorCore Core;
        public Project Project;
        public EditApplication EditApp;
        public Application App;
        public ApplicationRev AppRev;

        public SampleWorld(IPrirevelReposit repo, bool withSample = true)
        {
            Repo = repo;
            Core = new PrirevelEditorCore(repo);
            Project = new Project { Name = DataModelDef.ProjectNameDefault };
            repo.EditMgr.SaveProject(Project);
            // The project is saved before SetProject. Without the sample, EditApp, App and AppRev
            // stay null.
            Core.SetProject(Project);
            if (!withSample)
                return;
            Core.Helper.CreateEditApplication(Project, "My App", out EditApp, out EditApplicationRev editAppRev);
            App = repo.BinMgr.FindApplicationById(EditApp.ApplicationId);
            AppRev = repo.BinMgr.FindApplicationRevById(editAppRev.ApplicationRevId);
            new DEVContentBuilder(repo).CreateApplicationContent_MyApp(App, AppRev);
        }

        public Screen ScreenAt(int order)
        {
            // Single throws when no entry, or more than one, has that order.
            return Repo.BinMgr.FindScreenById(AppRev.ListScreenInAppRev.Single(s => s.Order == order).ScreenId);
        }

        public Step StepAt(Screen screen, int order)
        {
            return Repo.BinMgr.FindStepById(screen.ListStepInScreen.Single(s => s.Order == order).StepId);
        }
    }
}
