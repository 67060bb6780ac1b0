/*
 * Keeps the repository's entities in plain in-process lists, one per entity kind, and answers
 * every lookup with a linear LINQ scan over them. Save methods give the object a new GUID string
 * as its Id and append it. Most update methods return true without touching storage. Removals
 * cascade downward: an application removes its revisions and data, a revision removes its screens,
 * and a screen removes its steps. Most finds are scoped to an application's Id, while screens,
 * steps, revisions, text codes and translations can also be found by their own Id alone.
 */
using Melrivo.DataModel;
using Melrivo.Reposit.Contract;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melrivo.Reposit.InMemory
{
    /// <summary>
    /// Each instance holds its own lists, so data saved through one instance is not visible through
    /// another, and nothing outlives the object.
    /// </summary>
    public class BinMgrInMemory : IBinMgr
    {
        #region private members
        /// <summary>
        /// Entries are added only by the Save methods and found by scanning, so lookup cost grows
        /// with list size.
        /// </summary>
        List<Application> _listApplication = new List<Application>();
        List<ApplicationRev> _listApplicationRev = new List<ApplicationRev>();
        List<LangTranslatedTextCode> _listLangTranslatedTextCode = new List<LangTranslatedTextCode>();
        List<TranslatedTextCode> _listTranslatedTextCode = new List<TranslatedTextCode>();
        List<TextCode> _listTextCode = new List<TextCode>();
        List<Screen> _listScreen = new List<Screen>();
        List<Step> _listStep = new List<Step>();

        /// <summary>
        /// Holds every DataBase kind together, including tables; typed views such as
        /// GetListDataTable filter it by runtime type.
        /// </summary>
        List<DataBase> _listData = new List<DataBase>();
        List<DataTableRow> _listDataTableRow = new List<DataTableRow>();
        #endregion

        #region Find globals
        /// <summary>
        /// Returns a deferred LINQ query over the live list, so the result reflects adds and
        /// removes made before it is enumerated. Changing _listData while enumerating it throws
        /// InvalidOperationException.
        /// </summary>
        public IEnumerable<DataBase> GetListData(Application application)
        {
            return _listData.Where(dt => dt.ApplicationId.Equals(application.Id));
        }
        /// <summary>
        /// Unlike GetListData, builds a separate list at call time, keeping only the application's
        /// entries whose runtime type is DataTable or derives from it.
        /// </summary>
        public IEnumerable<DataTable> GetListDataTable(Application application)
        {
            List<DataTable> listDataTable = new List<DataTable>();
            foreach(var dt in _listData.Where(dt => dt.ApplicationId.Equals(application.Id)))
            {
                var dataTable = dt as DataTable;
                if (dataTable != null)
                    listDataTable.Add(dataTable);
            }
            return listDataTable;
        }
        /// <summary>
        /// The name match is ordinal and case-sensitive, unlike the data, screen and step name
        /// lookups, which ignore case. Returns the first match, or null.
        /// </summary>
        public Application FindApplicationByName(string appName)
        {
            return _listApplication.Where(a => a.Name.Equals(appName)).FirstOrDefault();
        }
        public Application FindApplicationById(string id)
        {
            return _listApplication.Where(a => a.Id.Equals(id)).FirstOrDefault();
        }
        /// <summary>
        /// Takes the first data of the application with that name, ignoring case, whatever its
        /// kind. If that first match is not a DataTable, the result is null even when a later entry
        /// is a table with the same name.
        /// </summary>
        public DataTable FindDataTableByName(Application application, string name)
        {
            var data= _listData.Where(dt => dt.ApplicationId.Equals(application.Id) && dt.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
            if (data == null)
                return null;
            else
                return data as DataTable;
        }
        /// <summary>
        /// A row matches only when all three ids are equal, so the same row id under another table
        /// or application is not returned.
        /// </summary>
        public DataTableRow FindDataTableRowById(Application application, string dataTableId, string rowId)
        {
            return _listDataTableRow.Where(r => r.ApplicationId.Equals(application.Id) 
                                            && r.DataTableId.Equals(dataTableId) 
                                            && r.Id.Equals(rowId)).FirstOrDefault();
        }
        public DataBase FindDataByName(Application application, string name)
        {
            return _listData.Where(dt => dt.ApplicationId.Equals(application.Id) && dt.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
        }
        /// <summary>
        /// Uses == on strings, which compares by value like Equals but also tolerates an entry
        /// whose Id is null.
        /// </summary>
        public DataBase FindDataById(Application application, string dataId)
        {
            return _listData.Where(dt => dt.ApplicationId.Equals(application.Id) && dt.Id == dataId).FirstOrDefault();
        }
        /// <summary>
        /// Returns the backing list itself rather than a copy.
        /// </summary>
        public IEnumerable<Application> GetListApplication()
        {
            return _listApplication;
        }
        /// <summary>
        /// Picks the application's revision with the highest RevNum. For example, RevNums 1, 3 and
        /// 2 give the one with 3. OrderByDescending is stable, so on a tie the revision saved
        /// earliest wins. Returns null when the application has no revision.
        /// </summary>
        public ApplicationRev GetLastApplicationRev(Application application)
        {
            return _listApplicationRev.Where(ar => ar.ApplicationId.Equals(application.Id))
                                        .OrderByDescending(x => x.RevNum)
                                        .FirstOrDefault();
        }
        public ApplicationRev FindApplicationRevById(string applicationRevId)
        {
            return _listApplicationRev.Where(a => a.Id.Equals(applicationRevId)).FirstOrDefault();
        }
        public IEnumerable<TextCode> GetListTextCode(Application application)
        {
            return _listTextCode.Where(tc => tc.ApplicationId.Equals(application.Id));
        }
        /// <summary>
        /// Code is matched ordinally and case-sensitively within the application.
        /// </summary>
        public TextCode FindTextCodeByTextCode(Application application, string textCode)
        {
            return _listTextCode.Where(tc => tc.ApplicationId.Equals(application.Id) && tc.Code.Equals(textCode)).FirstOrDefault();
        }
        /// <summary>
        /// Does a two-stage lookup. It first finds the application's LangTranslatedTextCode for the
        /// language, which lists the ids of the translations in that language. It then returns the
        /// application's TranslatedTextCode for the text code whose Id is in that list. Only the
        /// first set found for the language is consulted.
        /// </summary>
        public TranslatedTextCode FindTranslatedTextByTextCodeAndLangCode(Application application, string textCodeId, LanguageCode languageCode)
        {
            // A null or empty text code id returns null before any list is scanned.
            if (string.IsNullOrEmpty(textCodeId))
                return null;

            var langTranslatedTextCode = _listLangTranslatedTextCode.Where(lttc => lttc.ApplicationId.Equals(application.Id) &&
                                                        lttc.LanguageCodeId.Equals(languageCode.Id)).FirstOrDefault();
            // With no set for this language there can be no translation, so the second scan is
            // skipped.
            if (langTranslatedTextCode == null)
                return null;

            return _listTranslatedTextCode.Where(ttc => ttc.ApplicationId.Equals(application.Id)
                                                         && ttc.TextCodeId.Equals(textCodeId)
                                                         && langTranslatedTextCode.ListTranslatedTextCodeId.Contains(ttc.Id)).FirstOrDefault();
        }
        /// <summary>
        /// Matches by Id across all applications.
        /// </summary>
        public Screen FindScreenById(string screenId)
        {
            return _listScreen.Where(s => s.Id.Equals(screenId)).FirstOrDefault();
        }
        public Screen FindScreenByName(Application application, string screenName)
        {
            return _listScreen.Where(s => s.ApplicationId.Equals(application.Id)
                                        && s.Name.Equals(screenName, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
        }
        /// <summary>
        /// Resolves each screen reference of the revision through FindScreenById in list order and
        /// returns the first screen whose name matches, ignoring case. Returns null when none
        /// match.
        /// </summary>
        public Screen FindScreenByName(ApplicationRev applicationRev, string screenName)
        {
            foreach (var screenInAppRev in applicationRev.ListScreenInAppRev)
            {
                var refScreen = FindScreenById(screenInAppRev.ScreenId);
                if (refScreen.Name.Equals(screenName, StringComparison.InvariantCultureIgnoreCase))
                    return refScreen;
            }
            return null;
        }
        public Step FindStepById(string stepId)
        {
            return _listStep.Where(s => s.Id.Equals(stepId)).FirstOrDefault();
        }
        /// <summary>
        /// Resolves the parent's step references in order through FindStepById and returns the
        /// first step whose name matches, ignoring case, or null.
        /// </summary>
        public Step FindStepByName(Screen screenParent, string stepName)
        {
            foreach (var stepInScreen in screenParent.ListStepInScreen)
            {
                Step step = FindStepById(stepInScreen.StepId);
                if (step.Name.Equals(stepName, StringComparison.InvariantCultureIgnoreCase))
                    return step;
            }
            return null;
        }
        /// <summary>
        /// Searches the step's own placement list rather than any repository list. The component
        /// name match is case-sensitive.
        /// </summary>
        public UIComponentStepItemPlace FindComponentInStepByName(Step step, string componentName)
        {
            return step.ListUIComponentStepItemPlace.Where(c => c.UIComponent.Name.Equals(componentName)).FirstOrDefault();
        }
        #endregion

        #region Data management (save, update, remove)
        /// <summary>
        /// Accepts data without checking ApplicationId. Any existing Id is overwritten, so saving
        /// the same object twice stores it twice under the last Id.
        /// </summary>
        public bool SaveDataValue(DataValueBase data)
        {
            data.Id = Guid.NewGuid().ToString(); //generate global ID
            _listData.Add(data);
            return true;
        }
        public bool SaveDataObjectStruct(DataObjectBase data)
        {
            // The check runs before the Id is assigned, so a rejected object keeps its previous
            // Id.
            if (string.IsNullOrWhiteSpace(data.ApplicationId))
                throw new Exception("DataObject ApplicationId is not set!");

            data.Id = Guid.NewGuid().ToString(); //generate global ID
            _listData.Add(data);
            return true;
        }
        public bool UpdateDataValue(DataValueBase data)
        {
            return true; //UpdateDataValue do nothing in InMemory
        }
        public bool UpdateDataObjectStruct(DataObjectBase data)
        {
            return true; //UpdateDataObjectStruct do nothing in InMemory
        }
        /// <summary>
        /// List.Remove drops the first element equal to data and reports false when it is absent,
        /// but this method returns true either way.
        /// </summary>
        public bool RemoveData(DataBase data)
        {
            _listData.Remove(data);
            return true;
        }
        public bool SaveDataTableRow(DataTableRow row)
        {
            // The Id is assigned before the checks, so a row rejected for a missing ApplicationId
            // or DataTableId still comes back with a new Id but is not stored.
            row.Id = Guid.NewGuid().ToString(); //Generate Id
            if (string.IsNullOrWhiteSpace(row.ApplicationId))
                throw new Exception("dataTableRow ApplicationId is not set!");
            if (string.IsNullOrWhiteSpace(row.DataTableId))
                throw new Exception("dataTableRow DataTableId is not set!");

            _listDataTableRow.Add(row);
            return true;
        }
        public bool UpdateDataTableRow(DataTableRow row)
        {
            return true; //UpdateDataTableRow do nothing in InMemory
        }
        /// <summary>
        /// Matches on row Id alone across all tables. Returns false when no row has that Id.
        /// </summary>
        public bool RemoveDataTableRow(string rowId)
        {
            var row = _listDataTableRow.Where(r => r.Id.Equals(rowId)).FirstOrDefault();
            if (row == null)
                return false;

            _listDataTableRow.Remove(row);
            return true;
        }
        #endregion

        #region  Application management (save, update, remove)
        /// <summary>
        /// No field is validated, and any Id already set is replaced.
        /// </summary>
        public bool SaveApplication(Application ad)
        {
            //set Id
            ad.Id= Guid.NewGuid().ToString();
            _listApplication.Add(ad);
            return true;
        }
        public bool UpdateApplication(Application app)
        {
            return true; //UpdateApplication do nothing in InMemory
        }
        /// <summary>
        /// The revision always receives a new Id, but a screen reference that already carries an Id
        /// keeps it; only null Ids are filled.
        /// </summary>
        public bool SaveApplicationRev(ApplicationRev appRev)
        {
            if (string.IsNullOrWhiteSpace(appRev.ApplicationId))
                throw new Exception("ApplicationRev ApplicationId is not set!");

            //set Id
            appRev.Id = Guid.NewGuid().ToString();

            foreach (var screenInAppRev in appRev.ListScreenInAppRev)
            {
                if (screenInAppRev.Id == null)
                    screenInAppRev.Id = Guid.NewGuid().ToString();
            }

            _listApplicationRev.Add(appRev);
            return true;
        }
        /// <summary>
        /// Only confirms that a revision with this Id exists and fills missing screen-reference Ids
        /// on the object passed in; the stored entry is not replaced. An unknown Id returns false
        /// before any reference is touched.
        /// </summary>
        public bool UpdateApplicationRev(ApplicationRev appRev)
        {
            var dbApp = _listApplicationRev.Where(ad => ad.Id.Equals(appRev.Id)).FirstOrDefault();
            if (dbApp == null)
                return false;

            foreach (var screenInAppRev in appRev.ListScreenInAppRev)
            {
                if (screenInAppRev.Id == null)
                    screenInAppRev.Id = Guid.NewGuid().ToString();
            }

            return true;
        }
        /// <summary>
        /// Removes the revisions and data listed on the application, looking each one up by id,
        /// then the application itself.
        /// </summary>
        public bool RemoveApplication(Application application)
        {
            foreach (var appRevId in application.ListApplicationRevId)
            {
                var appRev = FindApplicationRevById(appRevId);
                // A revision already removed with its edit revision is no longer found.
                if (appRev != null)
                    RemoveApplicationRev(appRev);
            }
            // Each data Id is looked up within this application before removal.
            foreach (var dataId in application.ListDataId)
            {
                var data = FindDataById(application, dataId);
                RemoveData(data);
            }
            // The application goes last, after everything reached through its id lists.
            _listApplication.Remove(application);

            return true;
        }
        /// <summary>
        /// Removes the screens of the revision, and through RemoveScreen their steps, then the
        /// revision itself.
        /// </summary>
        public bool RemoveApplicationRev(ApplicationRev appRev)
        {
            // RemoveScreen returns false for an Id it does not find, so references to screens that
            // are already gone are passed over quietly.
            foreach (var screenInAppRev in appRev.ListScreenInAppRev)
            {
                RemoveScreen(screenInAppRev.ScreenId);
            }
            _listApplicationRev.Remove(appRev);

            return true;
        }
        #endregion

        #region Multilangual management (save, update, remove)
        /// <summary>
        /// No field is checked. A new Id replaces any existing one before the object is appended.
        /// </summary>
        public bool SaveLangTranslatedTextCode(LangTranslatedTextCode langTranslatedTextCode)
        {
            langTranslatedTextCode.Id = Guid.NewGuid().ToString();
            _listLangTranslatedTextCode.Add(langTranslatedTextCode);
            return true;
        }
        public bool UpdateLangTranslatedTextCode(LangTranslatedTextCode langTranslatedTextCode)
        {
            return true; //UpdateLangTranslatedTextCode do nothing in InMemory
        }
        /// <summary>
        /// This overload takes a single translation instead of a language set and likewise returns
        /// true.
        /// </summary>
        public bool UpdateLangTranslatedTextCode(TranslatedTextCode translatedTextCode)
        {
            return true; //UpdateLangTranslatedTextCode do nothing in InMemory
        }
        public bool SaveTranslatedTextCode(Application application, TranslatedTextCode translatedTextCode)
        {
            // Both ids are checked before the Id is assigned, so a rejected translation keeps its
            // previous Id.
            if (string.IsNullOrWhiteSpace(translatedTextCode.ApplicationId))
                throw new Exception("TranslatedTextCode ApplicationId is not set!");

            if (string.IsNullOrWhiteSpace(translatedTextCode.TextCodeId))
                throw new Exception("TranslatedTextCode TextCodeId is not set!");

            translatedTextCode.Id = Guid.NewGuid().ToString();
            _listTranslatedTextCode.Add(translatedTextCode);

            return true;
        }
        public bool SaveTextCode(Application application, TextCode textCode)
        {            
            // The Code check matters because FindTextCodeByTextCode matches on Code.
            if (string.IsNullOrWhiteSpace(textCode.ApplicationId))
                throw new Exception("textCode ApplicationId is not set!");

            if (string.IsNullOrWhiteSpace(textCode.Code))
                throw new Exception("textCode Code is not set!");

            textCode.Id = Guid.NewGuid().ToString();
            _listTextCode.Add(textCode);

            return true;
        }
        public bool UpdateTextCode(Application application, TextCode textCode)
        {
            return true; //UpdateTextCode do nothing in InMemory
        }
        public bool UpdateTranslatedTextCode(Application application, TranslatedTextCode translatedTextCode)
        {
            return true; //UpdateTranslatedTextCode do nothing in InMemory
        }
        /// <summary>
        /// Both the application Id and the set Id must match.
        /// </summary>
        public LangTranslatedTextCode FindLangTranslatedTextCodeById(Application application, string langTranslatedTextCodeId)
        {
            return _listLangTranslatedTextCode.Where(lttc => lttc.ApplicationId.Equals(application.Id) &&
                                                        lttc.Id.Equals(langTranslatedTextCodeId)).FirstOrDefault();
        }
        /// <summary>
        /// Returns the first set for the language, the same one
        /// FindTranslatedTextByTextCodeAndLangCode consults.
        /// </summary>
        public LangTranslatedTextCode FindLangTranslatedTextCodeByLanguageCode(Application application, LanguageCode languageCode)
        {
            return _listLangTranslatedTextCode.Where(ttc => ttc.ApplicationId.Equals(application.Id) &&
                                                            ttc.LanguageCodeId.Equals(languageCode.Id)).FirstOrDefault();
        }
        /// <summary>
        /// Matches by Id across all applications.
        /// </summary>
        public TranslatedTextCode FindTranslatedTextCodeById(Application application, string translatedTextCodeId)
        {
            return _listTranslatedTextCode.Where(ttc => ttc.Id.Equals(translatedTextCodeId)).FirstOrDefault();
        }
        /// <summary>
        /// Matches by Id across all applications.
        /// </summary>
        public TextCode FindTextCodeById(Application application, string textCodeId)
        {
            return _listTextCode.Where(tc => tc.Id.Equals(textCodeId)).FirstOrDefault();
        }
        /// <summary>
        /// Returns false when no text code has the Id; otherwise removes only that entry.
        /// </summary>
        public bool RemoveTextCodeById(string textCodeId)
        {
            var tc = _listTextCode.Where(textCode => textCode.Id.Equals(textCodeId)).FirstOrDefault();
            if (tc == null)
                return false;

            _listTextCode.Remove(tc);
            return true;
        }

        /// <summary>
        /// Returns false when no translation has the Id; otherwise removes only that entry.
        /// </summary>
        public bool RemoveTranslatedTextCodeById(string translatedTextCodeId)
        {
            var ttc = _listTranslatedTextCode.Where(translatedTextCode => translatedTextCode.Id.Equals(translatedTextCodeId)).FirstOrDefault();
            if (ttc == null)
                return false;

            _listTranslatedTextCode.Remove(ttc);
            return true;
        }
        #endregion

        #region Screen management (save, update, remove)
        public bool SaveScreen(Screen screen)
        {
            // Both checks precede the Id assignment, so a rejected screen keeps its previous Id
            // and is not stored.
            if (string.IsNullOrWhiteSpace(screen.ApplicationId))
                throw new Exception("Screen ApplicationId is not set!");
            if (string.IsNullOrWhiteSpace(screen.ScreenModelId))
                throw new Exception("Screen ScreenModelId is not set!");

            screen.Id = Guid.NewGuid().ToString();
            _listScreen.Add(screen);

            // Step references get an Id only when they have none. The screen is already in the
            // list when this runs, but it is the same object, so the filled Ids are seen through
            // later lookups.
            foreach(var stepInScreen in screen.ListStepInScreen)
            {
                if (stepInScreen.Id == null)
                    stepInScreen.Id = Guid.NewGuid().ToString();
            }

            return true;
        }
        /// <summary>
        /// Works like UpdateApplicationRev: it confirms the screen exists, fills missing
        /// step-reference Ids on the object passed in, and returns false for an unknown Id.
        /// </summary>
        public bool UpdateScreen(Screen screen)
        {
            var dbScreen = _listScreen.Where(ad => ad.Id.Equals(screen.Id)).FirstOrDefault();
            if (dbScreen == null)
                return false;

            foreach (var stepInScreen in screen.ListStepInScreen)
            {
                if (stepInScreen.Id == null)
                    stepInScreen.Id = Guid.NewGuid().ToString();
            }

            return true;
        }
        /// <summary>
        /// Cascades to each step through RemoveStep before removing the screen. A false result for
        /// a missing step is ignored, so removal continues.
        /// </summary>
        public bool RemoveScreen(string screenId)
        {
            var sc = _listScreen.Where(s => s.Id.Equals(screenId)).FirstOrDefault();
            if (sc == null)
                return false;

            foreach (var stepInScreen in sc.ListStepInScreen)
            {
                RemoveStep(stepInScreen.StepId);
            }

            _listScreen.Remove(sc);

            return true;
        }
        #endregion

        #region Step management (save, update, remove)
        /// <summary>
        /// Every placed component gets a new Id, replacing any it had, while the container tree
        /// only has missing Ids filled by SetIdToUIComponent. The step's own Id is set last.
        /// </summary>
        public bool SaveStep(Step step)
        {
            if (string.IsNullOrWhiteSpace(step.ApplicationId))
                throw new Exception("Step ApplicationId is not set!");
            if (string.IsNullOrWhiteSpace(step.StepModelId))
                throw new Exception("Step StepModelId is not set!");

            foreach(var uiCSipp in step.ListUIComponentStepItemPlace)
            {
                uiCSipp.UIComponent.Id = Guid.NewGuid().ToString();
            }
            SetIdToUIComponent(step.UIContainer);

            step.Id = Guid.NewGuid().ToString();
            _listStep.Add(step);
            return true;
        }
        /// <summary>
        /// Unlike SaveStep, placed components keep an existing Id here, and only null ones are
        /// filled. The stored step is not replaced, and an unknown Id returns false before anything
        /// is filled.
        /// </summary>
        public bool UpdateStep(Step step)
        {
            var dbStep = _listStep.Where(ad => ad.Id.Equals(step.Id)).FirstOrDefault();
            if (dbStep == null)
                return false;

            foreach (var uiCSipp in step.ListUIComponentStepItemPlace)
            {
                if (uiCSipp.UIComponent.Id == null)
                {
                    uiCSipp.UIComponent.Id = Guid.NewGuid().ToString();
                }
            }

            SetIdToUIComponent(step.UIContainer);

            return true;
        }
        /// <summary>
        /// Returns false when no step has the Id.
        /// </summary>
        public bool RemoveStep(string stepId)
        {
            var st = _listStep.Where(ad => ad.Id.Equals(stepId)).FirstOrDefault();
            if (st == null)
                return false;

            _listStep.Remove(st);

            return true;
        }
        #endregion

        #region Component management (save, update, remove)
        public bool UpdateComponent(Step step, UIComponentBase component)
        {
            return true; //UpdateComponent do nothing in InMemory
        }
        /// <summary>
        /// Walks a layout tree depth first and gives each node without an Id a new one. A node that
        /// already has an Id still has its children visited. Null slots end recursion at the first
        /// check, and component kinds other than the three panels below are treated as leaves.
        /// </summary>
        private void SetIdToUIComponent(UIComponentBase uiComponentStart)
        {
            if (uiComponentStart == null)
                return;

            if (uiComponentStart.Id == null)
                uiComponentStart.Id = Guid.NewGuid().ToString();

            // The type tests run in order, so a component is handled by the first panel kind it
            // matches. Stack panels recurse into every child in list order.
            UIStackPanel stackPanel = uiComponentStart as UIStackPanel;
            if (stackPanel != null)
            {
                foreach (var uiComponent in stackPanel.ListUIComponent)
                    SetIdToUIComponent(uiComponent);
            }
            else
            {
                UIDockPanel dockPanel = uiComponentStart as UIDockPanel;
                if (dockPanel != null)
                {
                    // Dock panel slots are visited in the order bottom, center, left, right, top,
                    // which is the order new Ids are created in.
                    SetIdToUIComponent(dockPanel.UIComponentBottom);
                    SetIdToUIComponent(dockPanel.UIComponentCenter);
                    SetIdToUIComponent(dockPanel.UIComponentLeft);
                    SetIdToUIComponent(dockPanel.UIComponentRight);
                    SetIdToUIComponent(dockPanel.UIComponentTop);
                }
                else
                {
                    // Two-column grids recurse into their left and right cells only.
                    UIGrid2Col1Line grid = uiComponentStart as UIGrid2Col1Line;
                    if (grid != null)
                    {
                        SetIdToUIComponent(grid.UIComponentLeft);
                        SetIdToUIComponent(grid.UIComponentRight);
                    }
                }
            }
        }
        #endregion
    }
}
