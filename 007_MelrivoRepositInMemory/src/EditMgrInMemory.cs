/*
 * Keeps projects, edit applications and their edit revisions in three process-local lists. These
 * sit on top of the base class's application and revision records, which edit records point to by
 * ApplicationId and ApplicationRevId. Saves stamp a fresh GUID string as Id and append, so saving
 * the same object twice stores it twice under the newer Id. Lookups scan the lists in insertion
 * order and return the first match or null. Removing an edit application cascades through its
 * revisions and its application in the base store before the edit record itself is dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melrivo.Reposit.Contract;
using Melrivo.DataModel;
using Melrivo.DataModel.Edit;

namespace Melrivo.Reposit.InMemory
{
    public class EditMgrInMemory : BinMgrInMemory, IEditMgr
    {
        /// <summary>
        /// Holds every saved project; GetListProject hands out this list itself, not a copy, so
        /// callers see later saves through it.
        /// </summary>
        private List<Project> _listProject = new List<Project>();
        private List<EditApplication> _listEditApplication = new List<EditApplication>();
        private List<EditApplicationRev> _listEditApplicationRev = new List<EditApplicationRev>();
        #region Edit Project
        //
        // Edit project
        //
        public IEnumerable<Project> GetListProject()
        {
            return _listProject;
        }
        public Project FindProjectByName(string name)
        {
            // Uses an ordinal, case-sensitive comparison, and with duplicate names the earliest
            // saved project wins. A stored project with a null Name makes the lambda throw.
            return _listProject.Where(p => p.Name.Equals(name)).FirstOrDefault();
        }

        #endregion

        #region Edit Application
        //-------- Edit Application
        public EditApplication FindEditApplicationByName(Project project, string appName)
        {
            // The first edit application of the project whose application has this name is
            // returned.
            foreach (EditApplication ea in _listEditApplication.Where(a => a.ProjectId.Equals(project.Id)))
            {
                // Edit applications whose application cannot be found are skipped rather than
                // matched.
                Application app = this.FindApplicationById(ea.ApplicationId);
                if (app == null)
                    continue;
                if (app.Name.Equals(appName))
                    return ea;
            }
            return null;
        }
        public EditApplication FindEditApplicationById(string id)
        {
            return _listEditApplication.Where(a => a.Id.Equals(id)).FirstOrDefault();
        }
        public IEnumerable<EditApplication> GetListEditApplication(Project project)
        {
            // This is a deferred LINQ query that is evaluated only when enumerated, so it also
            // yields edit applications saved after this call.
            return _listEditApplication.Where(app => app.ProjectId.Equals(project.Id));
        }


        #endregion

        #region EditApplicationRev
        /// <summary>
        /// Resolves through the application's latest revision and returns the edit revision tied to
        /// it, or null if none is, or if the application has no revision. A missing application
        /// is not checked, so its Id access throws.
        /// </summary>
        public EditApplicationRev GetLastEditApplicationRev(EditApplication editApplication)
        {
            Application app = this.FindApplicationById(editApplication.ApplicationId);
            ApplicationRev appRev = this.GetLastApplicationRev(app);
            if (appRev == null)
                return null;
            // Several edit revisions may point at one application revision, and only the first one
            // saved is returned.
            return _listEditApplicationRev.Where(ear => ear.ApplicationRevId.Equals(appRev.Id)).FirstOrDefault();
        }
        public EditApplicationRev FindEditApplicationRevById(string editApplicationRevId)
        {
            return _listEditApplicationRev.Where(a => a.Id.Equals(editApplicationRevId)).FirstOrDefault();
        }
        #endregion

        #region Save Edit Project
        // Save edit project
        public bool SaveProject(Project project)
        {
            project.LastUpdate = DateTime.Now;
            // Any Id already set is overwritten, so this is for new projects; UpdateProject keeps
            // the Id and refreshes only LastUpdate.
            project.Id = Guid.NewGuid().ToString();
            _listProject.Add(project);
            return true;
        }
        public bool UpdateProject(Project project)
        {
            project.LastUpdate = DateTime.Now;
            return true;
        }
        #endregion

        #region Save EditApplication

        public bool SaveEditApplication(EditApplication editApplication)
        {
            editApplication.Id = Guid.NewGuid().ToString();
            _listEditApplication.Add(editApplication);
            return true;
        }

        public bool SaveEditApplicationRev(EditApplicationRev appRev)
        {
            appRev.Id = Guid.NewGuid().ToString();
            _listEditApplicationRev.Add(appRev);
            return true;
        }

        public bool UpdateEditApplication(EditApplication editAppli)
        {
            return true;
        }
        public bool UpdateEditApplicationRev(EditApplicationRev appRev)
        {
            // Only checks that a revision with this Id is stored: true means found, and false
            // means it was never saved or has been removed.
            EditApplicationRev ead = _listEditApplicationRev.Where(ad => ad.Id.Equals(appRev.Id)).FirstOrDefault();
            if (ead == null)
                return false;
            return true;
        }

        #endregion
        #region Remove EditApplication

        public bool RemoveEditApplication(Project project, EditApplication editApplication)
        {
            // Returns false without touching anything when no stored edit application has this Id.
            if (_listEditApplication.Where(ea => ea.Id.Equals(editApplication.Id)).FirstOrDefault() == null)
            {
                return false;
            }
            else
            {
                // Each listed revision id must resolve to a stored edit revision, because its
                // ApplicationRevId is read on the next line. The base application revision is
                // removed first, then the edit revision.
                foreach (string editApplicationRevId in editApplication.ListEditApplicationRevId)
                {
                    EditApplicationRev editApplicationRev = this.FindEditApplicationRevById(editApplicationRevId);
                    ApplicationRev appRev = this.FindApplicationRevById(editApplicationRev.ApplicationRevId);
                    this.RemoveApplicationRev(appRev);
                    this.RemoveEditApplicationRev(editApplicationRev);
                }

                // The application itself is removed only after all of its revisions, and the edit
                // record goes last.
                Application app = this.FindApplicationById(editApplication.ApplicationId);
                this.RemoveApplication(app);

                _listEditApplication.Remove(editApplication);
                return true;
            }
        }
        public bool RemoveEditApplicationRev(EditApplicationRev editApplicationRev)
        {
            // The result of List.Remove is ignored, so this returns true even when the object was
            // not in the list.
            _listEditApplicationRev.Remove(editApplicationRev);
            return true;
        }
        #endregion

    }
}
