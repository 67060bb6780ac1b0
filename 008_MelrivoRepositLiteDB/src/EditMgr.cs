/*
 * Stores and retrieves the edit-time model of applications in LiteDB: projects, applications and
 * their revisions, screens, steps, text codes with translations, and data definitions and table
 * rows. Every read and write goes through the DBEngine held by the shared CoreSystem; reads return
 * the first match or null, and lists are materialized with ToList before they are returned. Save
 * methods give the object a fresh ObjectId string before inserting it, and fill nested link Ids as
 * well. Update methods keep the existing Id and fill only nested Ids that are still null. Remove
 * methods for edit applications and screens delete their dependent records first and then the
 * parent. Steps get extra handling: saving assigns Ids through the whole component tree, and
 * FindStepById uses those Ids to relink placed components to the instances in the step's
 * container.
 */
using Melrivo.DataModel;
using Melrivo.DataModel.Edit;
using Melrivo.Reposit.Contract;
using LiteDB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melrivo.Reposit.LiteDB
{
    /// <summary>
    /// Holds no state of its own besides the CoreSystem, so one instance can serve both interfaces.
    /// Each call queries or writes the database directly and keeps no in-memory cache.
    /// </summary>
    public class EditMgr : IEditMgr, IBinMgr
    {
        /// <summary>
        /// Set once in the constructor and never replaced. Its DBEngine is the only path to storage
        /// for every method below.
        /// </summary>
        private CoreSystem _coreSystem;
        public EditMgr(CoreSystem coreSystem)
        {
            this._coreSystem = coreSystem;
        }

        /// <summary>
        /// Uses string.Equals, so the name match is exact and case-sensitive. When names repeat,
        /// the first project the query yields is returned; when none matches, the result is null.
        /// </summary>
        public Project FindProjectByName(string name)
        {
            return _coreSystem.DBEngine.Query<Project>().Where(scm => scm.Name.Equals(name)).FirstOrDefault();
        }

        public EditApplicationRev FindEditApplicationRevById(string editApplicationRevId)
        {
            return _coreSystem.DBEngine.Query<EditApplicationRev>().Where(a => a.Id.Equals(editApplicationRevId)).FirstOrDefault();
        }

        public Application FindApplicationById(string id)
        {
            return _coreSystem.DBEngine.Query<Application>().Where(a => a.Id.Equals(id)).FirstOrDefault();
        }
        public Application FindApplicationByName(string appName)
        {
            return _coreSystem.DBEngine.Query<Application>().Where(a => a.Name.Equals(appName)).FirstOrDefault();
        }

        public ApplicationRev FindApplicationRevById(string applicationRevId)
        {
            return _coreSystem.DBEngine.Query<ApplicationRev>().Where(a => a.Id.Equals(applicationRevId)).FirstOrDefault();
        }

        /// <summary>
        /// Searches in memory over the step object that is passed in, not the database. For a step
        /// loaded by FindStepById, the placement returned already points at the component instance
        /// inside the container.
        /// </summary>
        public UIComponentStepItemPlace FindComponentInStepByName(Step step, string componentName)
        {
            return step.ListUIComponentStepItemPlace.Where(c => c.UIComponent.Name.Equals(componentName)).FirstOrDefault();
        }

        /// <summary>
        /// Looks in the value collection first and falls back to the object collection, so a value
        /// wins whenever both hold the Id. The result is null if neither collection matches within
        /// the application.
        /// </summary>
        public DataBase FindDataById(Application application, string dataId)
        {
            DataValueBase dataValue = _coreSystem.DBEngine.Query<DataValueBase>().Where(a => a.ApplicationId.Equals(application.Id) && a.Id.Equals(dataId)).FirstOrDefault();
            if (dataValue != null) return dataValue;
            return _coreSystem.DBEngine.Query<DataObjectBase>().Where(a => a.ApplicationId.Equals(application.Id) && a.Id.Equals(dataId)).FirstOrDefault();
        }

        public DataBase FindDataByName(Application application, string name)
        {
            DataValueBase dataValue = _coreSystem.DBEngine.Query<DataValueBase>().Where(a => a.ApplicationId.Equals(application.Id) && a.Name.Equals(name)).FirstOrDefault();
            if (dataValue != null) return dataValue;
            return _coreSystem.DBEngine.Query<DataObjectBase>().Where(a => a.ApplicationId.Equals(application.Id) && a.Name.Equals(name)).FirstOrDefault();
        }
        /// <summary>
        /// Only the first data object with that name is considered. If that object is some other
        /// DataObjectBase kind, the as cast turns it into null.
        /// </summary>
        public DataTable FindDataTableByName(Application application, string name)
        {
            DataBase dataObject = _coreSystem.DBEngine.Query<DataObjectBase>().Where(a => a.ApplicationId.Equals(application.Id) && a.Name.Equals(name)).FirstOrDefault();
            if (dataObject == null) return null;
            return dataObject as DataTable;
        }
        /// <summary>
        /// A row matches only if all three keys agree: application, table and row Id.
        /// </summary>
        public DataTableRow FindDataTableRowById(Application application, string dataTableId, string rowId)
        {
            return _coreSystem.DBEngine.Query<DataTableRow>().Where(r =>
                r.ApplicationId.Equals(application.Id)
                && r.DataTableId.Equals(dataTableId)
                && r.Id.Equals(rowId)).FirstOrDefault();
        }
        public EditApplication FindEditApplicationByName(Project project, string appName)
        {
            EditApplication ret = null;
            // Scans the project's edit applications and looks up each one's application. There
            // is no early exit, so when several match, the last one visited is returned.
            _coreSystem.DBEngine.Query<EditApplication>().Where(ea => ea.ProjectId.Equals(project.Id)).ToList().ForEach(ea =>
            {
                Application app = FindApplicationById(ea.ApplicationId);
                if (app.Name.Equals(appName))
                {
                    ret = ea;
                }
            });
            return ret;
        }
        public LangTranslatedTextCode FindLangTranslatedTextCodeById(Application application, string langTranslatedTextCodeId)
        {
            return _coreSystem.DBEngine.Query<LangTranslatedTextCode>().Where(a => a.ApplicationId.Equals(application.Id) && a.Id.Equals(langTranslatedTextCodeId)).FirstOrDefault();
        }


        /// <summary>
        /// Returns the first language record for the application whose LanguageCodeId equals the
        /// given code's Id.
        /// </summary>
        public LangTranslatedTextCode FindLangTranslatedTextCodeByLanguageCode(Application application, LanguageCode languageCode)
        {
            return _coreSystem.DBEngine.Query<LangTranslatedTextCode>().Where(a => a.ApplicationId.Equals(application.Id) && a.LanguageCodeId.Equals(languageCode.Id)).FirstOrDefault();
        }

        public Screen FindScreenById(string screenId)
        {
            return _coreSystem.DBEngine.Query<Screen>().Where(s => s.Id.Equals(screenId)).FirstOrDefault();
        }
        /// <summary>
        /// Searches the screens stored under the application, with an exact, case-sensitive name
        /// match.
        /// </summary>
        public Screen FindScreenByName(Application application, string screenName)
        {
            return _coreSystem.DBEngine.Query<Screen>().Where(s => s.ApplicationId.Equals(application.Id) && s.Name.Equals(screenName)).FirstOrDefault();
        }
        /// <summary>
        /// Follows the revision's screen links in list order and loads each screen by its Id. The
        /// name comparison ignores case with invariant culture, and the first match is returned;
        /// the result is null when no linked screen matches.
        /// </summary>
        public Screen FindScreenByName(ApplicationRev applicationRev, string screenName)
        {
            foreach (ScreenInAppRev screenId in applicationRev.ListScreenInAppRev)
            {
                Screen screen = FindScreenById(screenId.ScreenId);
                if (screen.Name.Equals(screenName, StringComparison.InvariantCultureIgnoreCase)) return screen;
            }
            return null;
        }

        public Step FindStepById(string stepId)
        {
            Step step = _coreSystem.DBEngine.Query<Step>().Where(scm => scm.Id.Equals(stepId)).FirstOrDefault();
            // A placed component is stored twice, in the placement list and in the container. The
            // loaded step shares one instance between both, as the saved step did, so an edit or a
            // removal made through the placement list also reaches the container that runs use.
            if (step != null)
            {
                foreach (UIComponentStepItemPlace componentInStep in step.ListUIComponentStepItemPlace)
                {
                    // Matches by Id, so this depends on SaveStep or UpdateStep having given both
                    // copies the same Id. When no container component matches, the placement keeps
                    // the separate instance it was deserialized with.
                    UIComponentBase inContainer = FindUIComponentById(step.UIContainer, componentInStep.UIComponent.Id);
                    if (inContainer != null) componentInStep.UIComponent = inContainer;
                }
            }
            return step;
        }

        /// <summary>
        /// Walks the screen's step links in list order and compares names case-insensitively. Each
        /// step is loaded through FindStepById, so the step returned has its placed components
        /// relinked to the container.
        /// </summary>
        public Step FindStepByName(Screen screenParent, string stepName)
        {
            foreach (StepInScreen stepInScreen in screenParent.ListStepInScreen)
            {
                var step = FindStepById(stepInScreen.StepId);
                if (step.Name.Equals(stepName, StringComparison.InvariantCultureIgnoreCase)) return step;
            }
            return null;
        }

        public TextCode FindTextCodeById(Application application, string textCodeId)
        {
            return _coreSystem.DBEngine.Query<TextCode>().Where(scm => scm.Id.Equals(textCodeId)).FirstOrDefault();
        }
        /// <summary>
        /// Looks up by the Code value within the application; the match is exact and
        /// case-sensitive.
        /// </summary>
        public TextCode FindTextCodeByTextCode(Application application, string textCode)
        {
            return _coreSystem.DBEngine.Query<TextCode>().Where(scm => scm.ApplicationId.Equals(application.Id) && scm.Code.Equals(textCode)).FirstOrDefault();
        }
        /// <summary>
        /// Works in two steps. First it picks the application's first language record for this
        /// language, then the translated text whose TextCodeId matches and whose Id appears in that
        /// record's ListTranslatedTextCodeId. Example: the record lists ids [a, b], and text b has
        /// TextCodeId t, so asking for t returns b. The result is null if there is no language
        /// record.
        /// </summary>
        public TranslatedTextCode FindTranslatedTextByTextCodeAndLangCode(Application application, string textCodeId, LanguageCode languageCode)
        {
            LangTranslatedTextCode langTranslatedTextCode = _coreSystem.DBEngine.Query<LangTranslatedTextCode>().Where(lttc =>
               lttc.ApplicationId.Equals(application.Id) && lttc.LanguageCodeId.Equals(languageCode.Id)).FirstOrDefault();
            if (langTranslatedTextCode == null) return null;
            return _coreSystem.DBEngine.Query<TranslatedTextCode>().Where(ttc =>
               ttc.ApplicationId.Equals(application.Id)
               && ttc.TextCodeId.Equals(textCodeId)
               && langTranslatedTextCode.ListTranslatedTextCodeId.Contains(ttc.Id)).FirstOrDefault();
        }
        public TranslatedTextCode FindTranslatedTextCodeById(Application application, string translatedTextCodeId)
        {
            return _coreSystem.DBEngine.Query<TranslatedTextCode>().Where(ttc => ttc.ApplicationId.Equals(application.Id)
            && ttc.Id.Equals(translatedTextCodeId)).FirstOrDefault();
        }

        /// <summary>
        /// ToEnumerable pulls every revision of the application into memory, and the ordering by
        /// RevNum then runs in LINQ to Objects. Example: RevNums 1, 3 and 2 give the revision with
        /// 3. The result is null when the application has no revisions.
        /// </summary>
        public ApplicationRev GetLastApplicationRev(Application application)
        {
            return _coreSystem.DBEngine.Query<ApplicationRev>().Where(ar => ar.ApplicationId.Equals(application.Id))
                .ToEnumerable().OrderByDescending(x => x.RevNum).FirstOrDefault();
        }

        /// <summary>
        /// Resolves the application, then its highest-RevNum revision, then the edit revision that
        /// points at that revision. The result is null when the application has no revision or when
        /// no edit revision points at it.
        /// </summary>
        public EditApplicationRev GetLastEditApplicationRev(EditApplication editApplication)
        {
            Application application = this.FindApplicationById(editApplication.ApplicationId);
            ApplicationRev lastAppRev = GetLastApplicationRev(application);
            if (lastAppRev == null) return null;
            return _coreSystem.DBEngine.Query<EditApplicationRev>().Where(ed => ed.ApplicationRevId.Equals(lastAppRev.Id)).FirstOrDefault();
        }

        public IEnumerable<Application> GetListApplication()
        {

            return _coreSystem.DBEngine.Query<Application>().ToList();
        }

        /// <summary>
        /// Values come first in the result, followed by objects, each in query order.
        /// </summary>
        public IEnumerable<DataBase> GetListData(Application application)
        {
            List<DataBase> ret = new List<DataBase>();
            List<DataValueBase> listVal = _coreSystem.DBEngine.Query<DataValueBase>().Where(d => d.ApplicationId.Equals(application.Id)).ToList();
            ret.AddRange(listVal);
            List<DataObjectBase> listObj = _coreSystem.DBEngine.Query<DataObjectBase>().Where(d => d.ApplicationId.Equals(application.Id)).ToList();
            ret.AddRange(listObj);
            return ret;
        }
        /// <summary>
        /// Loads every data object of the application and keeps only those whose runtime type is
        /// DataTable.
        /// </summary>
        public IEnumerable<DataTable> GetListDataTable(Application application)
        {
            List<DataTable> listDataTable = new List<DataTable>();
            List<DataObjectBase> listData = _coreSystem.DBEngine.Query<DataObjectBase>().Where(d => d.ApplicationId.Equals(application.Id)).ToList();
            listData.ForEach(dobj =>
            {
                DataTable dataTable = dobj as DataTable;
                if (dataTable != null) listDataTable.Add(dataTable);
            });
            return listDataTable;
        }

        public IEnumerable<EditApplication> GetListEditApplication(Project project)
        {
            return _coreSystem.DBEngine.Query<EditApplication>().Where(ed => ed.ProjectId.Equals(project.Id)).ToList();
        }

        public IEnumerable<Project> GetListProject()
        {
            return _coreSystem.DBEngine.Query<Project>().ToList();
        }

        public IEnumerable<TextCode> GetListTextCode(Application application)
        {
            return _coreSystem.DBEngine.Query<TextCode>().Where(tc => tc.ApplicationId.Equals(application.Id)).ToList();
        }

        /// <summary>
        /// Delete reports false when no document has that Id. Any exception is replaced by a plain
        /// Exception with message "Error!", so callers don't get the original exception type.
        /// </summary>
        public bool RemoveApplication(Application application)
        {
            try
            {
                return _coreSystem.DBEngine.Delete<Application>(application.Id);
            }
            catch
            {
                throw new Exception("Error!");
            }
        }

        public bool RemoveApplicationRev(ApplicationRev appRev)
        {
            try
            {
                return _coreSystem.DBEngine.Delete<ApplicationRev>(appRev.Id);
            }
            catch
            {
                throw new Exception("Error!");
            }
        }

        /// <summary>
        /// The runtime type picks the collection: a DataValueBase goes to the value collection, and
        /// anything else to the object collection.
        /// </summary>
        public bool RemoveData(DataBase data)
        {
            try
            {
                if (data is DataValueBase) return _coreSystem.DBEngine.Delete<DataValueBase>(data.Id);
                return _coreSystem.DBEngine.Delete<DataObjectBase>(data.Id);
            }
            catch
            {
                throw new Exception("Error!");
            }
        }

        /// <summary>
        /// Any Id already on the row is replaced. Calling this twice on the same object therefore
        /// inserts two documents instead of updating one.
        /// </summary>
        public bool SaveDataTableRow(DataTableRow row)
        {
            try
            {
                row.Id = ObjectId.NewObjectId().ToString();
                _coreSystem.DBEngine.Insert(row);
                return true;
            }
            catch
            {
                throw new Exception("Error!");
            }
        }

        /// <summary>
        /// Update returns false when no stored row has the row's Id, and that false is passed on to
        /// the caller.
        /// </summary>
        public bool UpdateDataTableRow(DataTableRow row)
        {
            try
            {
                if (!_coreSystem.DBEngine.Update<DataTableRow>(row)) return false;
                return true;
            }
            catch
            {
                throw new Exception("Error!");
            }
        }

        public bool RemoveDataTableRow(string rowId)
        {
            try
            {
                if (!_coreSystem.DBEngine.Delete<DataTableRow>(rowId)) return false;
                return true;
            }
            catch
            {
                throw new Exception("Error!");
            }
        }

        /// <summary>
        /// Returns false only when the edit application isn't stored. It iterates the revision Ids
        /// on the object passed in, not on the stored copy. For each edit revision, it deletes the
        /// application revision it points to, then the edit revision itself, then the application,
        /// and finally the edit application. Only the last Delete's result is returned.
        /// </summary>
        public bool RemoveEditApplication(Project project, EditApplication editApplication)
        {
            if (_coreSystem.DBEngine.Query<EditApplication>().Where(ea => ea.Id.Equals(editApplication.Id)).FirstOrDefault() == null) return false;
            foreach (String editAppRevId in editApplication.ListEditApplicationRevId)
            {
                EditApplicationRev editAppRev = FindEditApplicationRevById(editAppRevId);
                ApplicationRev appRev = FindApplicationRevById(editAppRev.ApplicationRevId);
                RemoveApplicationRev(appRev);
                RemoveEditApplicationRev(editAppRev);
            }
            Application currentApp = FindApplicationById(editApplication.ApplicationId);
            RemoveApplication(currentApp);
            return _coreSystem.DBEngine.Delete<EditApplication>(editApplication.Id);
        }

        public bool RemoveEditApplicationRev(EditApplicationRev editApplicationRev)
        {
            try
            {
                return _coreSystem.DBEngine.Delete<EditApplicationRev>(editApplicationRev.Id);
            }
            catch
            {
                throw new Exception("Error!");
            }
        }

        /// <summary>
        /// Deletes every linked step before the screen itself. Results from RemoveStep are not
        /// checked, so only a missing screen or the final Delete can make this return false.
        /// </summary>
        public bool RemoveScreen(string screenId)
        {
            Screen screen = _coreSystem.DBEngine.Query<Screen>().Where(s => s.Id.Equals(screenId)).FirstOrDefault();
            if (screen == null) return false;
            foreach (StepInScreen stepInScreen in screen.ListStepInScreen)
            {
                RemoveStep(stepInScreen.StepId);
            }
            return _coreSystem.DBEngine.Delete<Screen>(screenId);
        }

        /// <summary>
        /// Checks first that the step exists, so a missing Id gives false without attempting a
        /// delete.
        /// </summary>
        public bool RemoveStep(string stepId)
        {
            Step step = _coreSystem.DBEngine.Query<Step>().Where(s => s.Id.Equals(stepId)).FirstOrDefault();
            if (step == null) return false;
            return _coreSystem.DBEngine.Delete<Step>(stepId);
        }

        /// <summary>
        /// Follows the same pattern as RemoveStep: false if no text code has that Id, otherwise the
        /// result of Delete.
        /// </summary>
        public bool RemoveTextCodeById(string textCodeId)
        {
            TextCode textCode = _coreSystem.DBEngine.Query<TextCode>().Where(s => s.Id.Equals(textCodeId)).FirstOrDefault();
            if (textCode == null) return false;
            return _coreSystem.DBEngine.Delete<TextCode>(textCodeId);
        }

        public bool RemoveTranslatedTextCodeById(string translatedTextCodeId)
        {
            TranslatedTextCode translatedTextCode = _coreSystem.DBEngine.Query<TranslatedTextCode>().Where(s => s.Id.Equals(translatedTextCodeId)).FirstOrDefault();
            if (translatedTextCode == null) return false;
            return _coreSystem.DBEngine.Delete<TranslatedTextCode>(translatedTextCodeId);
        }

        /// <summary>
        /// The Id is always replaced with a new ObjectId string, so the caller's object carries the
        /// stored Id after this returns.
        /// </summary>
        public bool SaveApplication(Application app)
        {
            try
            {
                app.Id = ObjectId.NewObjectId().ToString();
                _coreSystem.DBEngine.Insert(app);
                return true;
            }
            catch
            {
                throw new Exception("Error!");
            }
        }

        /// <summary>
        /// Screen links keep any Id they already have and get a new one only if it is null. The
        /// revision itself always gets a new Id.
        /// </summary>
        public bool SaveApplicationRev(ApplicationRev appRev)
        {
            try
            {
                foreach (ScreenInAppRev screenInAppRev in appRev.ListScreenInAppRev)
                {
                    if (screenInAppRev.Id == null) screenInAppRev.Id = ObjectId.NewObjectId().ToString();
                }
                appRev.Id = ObjectId.NewObjectId().ToString();
                _coreSystem.DBEngine.Insert(appRev);
                return true;
            }
            catch
            {
                throw new Exception("Error!");
            }
        }

        /// <summary>
        /// Unlike the other save methods, the rethrown exception's message includes the original
        /// exception's message.
        /// </summary>
        public bool SaveDataValue(DataValueBase data)
        {
            try
            {
                data.Id = ObjectId.NewObjectId().ToString();
                _coreSystem.DBEngine.Insert(data);
                return true;
            }
            catch (Exception e)
            {
                throw new Exception("Error!, msg=" + e.Message);
            }
        }
        public bool UpdateDataValue(DataValueBase data)
        {
            try
            {
                if (!_coreSystem.DBEngine.Update<DataValueBase>(data)) return false;
                return true;
            }
            catch
            {
                throw new Exception("Error!");
            }
        }
        /// <summary>
        /// Data objects get a fresh Id and go into the DataObjectBase collection, the same one that
        /// RemoveData and the Find methods use for non-values.
        /// </summary>
        public bool SaveDataObjectStruct(DataObjectBase data)
        {
            try
            {
                data.Id = ObjectId.NewObjectId().ToString();
                _coreSystem.DBEngine.Insert(data);
                return true;
            }
            catch (Exception e)
            {
                throw new Exception("Error!, msg=" + e.Message);
            }
        }

        public bool UpdateDataObjectStruct(DataObjectBase data)
        {
            try
            {
                if (!_coreSystem.DBEngine.Update<DataObjectBase>(data)) return false;
                return true;
            }
            catch
            {
                throw new Exception("Error!");
            }
        }

        /// <summary>
        /// A fresh Id is assigned on every call. Linking the edit application to its project and
        /// application is left to the values already set on the object.
        /// </summary>
        public bool SaveEditApplication(EditApplication editApplication)
        {
            try
            {
                editApplication.Id = ObjectId.NewObjectId().ToString();
                _coreSystem.DBEngine.Insert(editApplication);
                return true;
            }
            catch
            {
                throw new Exception("Error!");
            }
        }

        public bool SaveEditApplicationRev(EditApplicationRev appRev)
        {
            try
            {
                appRev.Id = ObjectId.NewObjectId().ToString();
                _coreSystem.DBEngine.Insert(appRev);
                return true;
            }
            catch
            {
                throw new Exception("Error!");
            }
        }

        public bool SaveLangTranslatedTextCode(LangTranslatedTextCode langTranslatedTextCode)
        {
            try
            {
                langTranslatedTextCode.Id = ObjectId.NewObjectId().ToString();
                _coreSystem.DBEngine.Insert(langTranslatedTextCode);
                return true;
            }
            catch
            {
                throw new Exception("Error!");
            }
        }

        public bool SaveProject(Project project)
        {
            try
            {
                project.Id = ObjectId.NewObjectId().ToString();
                _coreSystem.DBEngine.Insert(project);
                return true;
            }
            catch
            {
                throw new Exception("Error!");
            }
        }

        /// <summary>
        /// The screen's Id, and its ScreenChain's Id when a chain exists, are always replaced. Step
        /// links get an Id only when theirs is null.
        /// </summary>
        public bool SaveScreen(Screen screen)
        {
            try
            {
                screen.Id = ObjectId.NewObjectId().ToString();
                foreach (StepInScreen stepInScreen in screen.ListStepInScreen)
                {
                    if (stepInScreen.Id == null) stepInScreen.Id = ObjectId.NewObjectId().ToString();
                }
                if (screen.ScreenChain != null)
                {
                    screen.ScreenChain.Id = ObjectId.NewObjectId().ToString();
                }
                _coreSystem.DBEngine.Insert(screen);
                return true;
            }
            catch
            {
                throw new Exception("Error!");
            }
        }

        /// <summary>
        /// Every placed component gets a new Id, even one it already had; the container tree then
        /// fills only null Ids. When the same instance sits both in the list and in the container,
        /// this order leaves both holding one Id, which FindStepById later matches on.
        /// </summary>
        public bool SaveStep(Step step)
        {
            try
            {
                foreach (UIComponentStepItemPlace componentInStep in step.ListUIComponentStepItemPlace)
                {
                    componentInStep.UIComponent.Id = ObjectId.NewObjectId().ToString();
                }
                // Set Id between UIComponent and UIContainer
                SetIdToUIComponent(step.UIContainer);

                // The step Id is assigned after the components, and one Insert stores the step
                // together with its placement list and container tree.
                step.Id = ObjectId.NewObjectId().ToString();
                _coreSystem.DBEngine.Insert(step);
                return true;
            }
            catch
            {
                throw new Exception("Error!");
            }
        }

        public bool SaveTextCode(Application application, TextCode textCode)
        {
            try
            {
                textCode.Id = ObjectId.NewObjectId().ToString();
                _coreSystem.DBEngine.Insert(textCode);
                return true;
            }
            catch
            {
                throw new Exception("Error!");
            }
        }
        public bool SaveTranslatedTextCode(Application application, TranslatedTextCode translatedTextCode)
        {
            try
            {
                translatedTextCode.Id = ObjectId.NewObjectId().ToString();
                _coreSystem.DBEngine.Insert(translatedTextCode);
                return true;
            }
            catch
            {
                throw new Exception("Error!");
            }
        }

        public bool UpdateApplication(Application app)
        {
            try
            {
                if (!_coreSystem.DBEngine.Update<Application>(app)) return false;
                return true;
            }
            catch
            {
                throw new Exception("Error!");
            }
        }

        /// <summary>
        /// Fills only missing screen-link Ids, so links that already exist keep their Ids across
        /// updates.
        /// </summary>
        public bool UpdateApplicationRev(ApplicationRev appRev)
        {
            try
            {
                foreach (ScreenInAppRev screenInAppRev in appRev.ListScreenInAppRev)
                {
                    if (screenInAppRev.Id == null) screenInAppRev.Id = ObjectId.NewObjectId().ToString();
                }
                if (!_coreSystem.DBEngine.Update<ApplicationRev>(appRev)) return false;
                return true;
            }
            catch
            {
                throw new Exception("Error!");
            }
        }

        /// <summary>
        /// The whole step document is written. Any change to the component must already be applied
        /// inside the step, because only the step reaches Update.
        /// </summary>
        public bool UpdateComponent(Step step, UIComponentBase component)
        {
            try
            {
                if (!_coreSystem.DBEngine.Update<Step>(step)) return false;
                return true;
            }
            catch
            {
                throw new Exception("Error!");
            }
        }

        public bool UpdateEditApplication(EditApplication editAppli)
        {
            try
            {
                if (!_coreSystem.DBEngine.Update<EditApplication>(editAppli)) return false;
                return true;
            }
            catch
            {
                throw new Exception("Error!");
            }
        }

        public bool UpdateEditApplicationRev(EditApplicationRev appRev)
        {
            try
            {
                if (!_coreSystem.DBEngine.Update<EditApplicationRev>(appRev)) return false;
                return true;
            }
            catch
            {
                throw new Exception("Error!");
            }
        }
        public bool UpdateLangTranslatedTextCode(LangTranslatedTextCode langTranslatedTextCode)
        {
            try
            {
                if (!_coreSystem.DBEngine.Update<LangTranslatedTextCode>(langTranslatedTextCode)) return false;
                return true;
            }
            catch
            {
                throw new Exception("Error!");
            }
        }

        public bool UpdateProject(Project project)
        {
            try
            {
                if (!_coreSystem.DBEngine.Update<Project>(project)) return false;
                return true;
            }
            catch
            {
                throw new Exception("Error!");
            }
        }

        /// <summary>
        /// Unlike SaveScreen, an existing ScreenChain Id is kept here, and a new one is assigned
        /// only when it is null.
        /// </summary>
        public bool UpdateScreen(Screen screen)
        {
            try
            {
                foreach (StepInScreen stepInScreen in screen.ListStepInScreen)
                {
                    if (stepInScreen.Id == null) stepInScreen.Id = ObjectId.NewObjectId().ToString();
                }
                if (screen.ScreenChain != null)
                {
                    if (screen.ScreenChain.Id == null) screen.ScreenChain.Id = ObjectId.NewObjectId().ToString();
                }
                if (!_coreSystem.DBEngine.Update<Screen>(screen)) return false;
                return true;
            }
            catch
            {
                throw new Exception("Error!");
            }
        }

        /// <summary>
        /// Only null component Ids are filled. Components that already existed keep their Ids, so
        /// FindStepById can still relink them, while components placed since loading receive new
        /// ones.
        /// </summary>
        public bool UpdateStep(Step step)
        {
            try
            {
                foreach (UIComponentStepItemPlace componentInStep in step.ListUIComponentStepItemPlace)
                {
                    if (componentInStep.UIComponent.Id == null)
                    {
                        componentInStep.UIComponent.Id = ObjectId.NewObjectId().ToString();
                    }
                }
                SetIdToUIComponent(step.UIContainer);
                if (!_coreSystem.DBEngine.Update<Step>(step)) return false;

                return true;
            }
            catch
            {
                throw new Exception("Error!");
            }
        }

        public bool UpdateTextCode(Application application, TextCode textCode)
        {
            try
            {
                if (!_coreSystem.DBEngine.Update<TextCode>(textCode)) return false;
                return true;
            }
            catch
            {
                throw new Exception("Error!");
            }
        }
        public bool UpdateTranslatedTextCode(Application application, TranslatedTextCode translatedTextCode)
        {
            try
            {
                if (!_coreSystem.DBEngine.Update<TranslatedTextCode>(translatedTextCode)) return false;
                return true;
            }
            catch
            {
                throw new Exception("Error!");
            }
        }

        /// <summary>
        /// Depth-first search of a component tree by Id, through the same containers as
        /// SetIdToUIComponent.
        /// </summary>
        private UIComponentBase FindUIComponentById(UIComponentBase uiComponent, string id)
        {
            if (uiComponent == null) return null;
            // A component whose Id is null never matches, because the call is made on the searched
            // id.
            if (id.Equals(uiComponent.Id)) return uiComponent;
            // A component that isn't one of the three container kinds has no children, so the
            // search stops at it.
            IEnumerable<UIComponentBase> children = new UIComponentBase[0];
            if (uiComponent is UIStackPanel stackPanel) children = stackPanel.ListUIComponent;
            // Dock sides are searched in the order bottom, center, left, right, top. An empty side
            // is null and returns null at the first check.
            if (uiComponent is UIDockPanel dockPanel) children = new[] { dockPanel.UIComponentBottom, dockPanel.UIComponentCenter, dockPanel.UIComponentLeft, dockPanel.UIComponentRight, dockPanel.UIComponentTop };
            if (uiComponent is UIGrid2Col1Line grid) children = new[] { grid.UIComponentLeft, grid.UIComponentRight };
            // Select is lazy, so FirstOrDefault stops at the first subtree that finds the Id. In a
            // stack panel, earlier children win.
            return children.Select(c => FindUIComponentById(c, id)).FirstOrDefault(c => c != null);
        }

        /// <summary>
        /// Walks the tree in pre-order: a parent gets its Id before its children. Existing Ids are
        /// never overwritten. A null start or a null child slot is skipped, and only stack panels,
        /// dock panels and two-column grids are descended into.
        /// </summary>
        private void SetIdToUIComponent(UIComponentBase uiComponentStart)
        {
            if (uiComponentStart == null) return;
            // Keeping existing Ids preserves the Ids that SaveStep just gave to placed components
            // that also sit in this tree.
            if (uiComponentStart.Id == null) uiComponentStart.Id = ObjectId.NewObjectId().ToString();
            UIStackPanel stackPanel = uiComponentStart as UIStackPanel;
            if (stackPanel != null)
            {
                foreach (UIComponentBase component in stackPanel.ListUIComponent) SetIdToUIComponent(component);
                // Each container branch returns once its children are done, so the type checks
                // that follow are not reached.
                return;
            }
            // dockPanel
            UIDockPanel dockPanel = uiComponentStart as UIDockPanel;
            if (dockPanel != null)
            {
                SetIdToUIComponent(dockPanel.UIComponentBottom);
                SetIdToUIComponent(dockPanel.UIComponentCenter);
                SetIdToUIComponent(dockPanel.UIComponentLeft);
                SetIdToUIComponent(dockPanel.UIComponentRight);
                SetIdToUIComponent(dockPanel.UIComponentTop);
                return;
            }
            // UIGrid2Col1Line
            UIGrid2Col1Line grid2Col1Line = uiComponentStart as UIGrid2Col1Line;
            if (grid2Col1Line != null)
            {
                SetIdToUIComponent(grid2Col1Line.UIComponentLeft);
                SetIdToUIComponent(grid2Col1Line.UIComponentRight);
                return;
            }
        }

    }
}
