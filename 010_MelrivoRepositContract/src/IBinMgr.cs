using System.Collections.Generic;
using Melrivo.DataModel;

namespace Melrivo.Reposit.Contract
{
    /// <summary>
    /// Applications, their revisions, screens, steps, data and translated texts.
    /// </summary>
    public interface IBinMgr
    {
        IEnumerable<DataBase> GetListData(Application application);
        IEnumerable<DataTable> GetListDataTable(Application application);
        Application FindApplicationById(string id);
        DataTable FindDataTableByName(Application application, string name);
        DataTableRow FindDataTableRowById(Application application, string dataTableId, string rowId);
        DataBase FindDataByName(Application application, string name);
        DataBase FindDataById(Application application, string dataId);
        IEnumerable<Application> GetListApplication();
        ApplicationRev GetLastApplicationRev(Application application);
        ApplicationRev FindApplicationRevById(string applicationRevId);
        IEnumerable<TextCode> GetListTextCode(Application application);
        TextCode FindTextCodeByTextCode(Application application, string textCode);
        TranslatedTextCode FindTranslatedTextByTextCodeAndLangCode(Application application, string textCodeId, LanguageCode languageCode);
        Screen FindScreenById(string screenId);
        Screen FindScreenByName(Application application, string screenName);
        Step FindStepById(string stepId);
        Step FindStepByName(Screen screenParent, string stepName);
        UIComponentStepItemPlace FindComponentInStepByName(Step step, string componentName);

        bool SaveDataValue(DataValueBase data);
        bool SaveDataObjectStruct(DataObjectBase data);
        bool UpdateDataValue(DataValueBase data);
        bool UpdateDataObjectStruct(DataObjectBase data);
        bool RemoveData(DataBase data);
        bool SaveDataTableRow(DataTableRow row);
        bool UpdateDataTableRow(DataTableRow row);
        bool RemoveDataTableRow(string rowId);

        bool SaveApplication(Application app);
        bool UpdateApplication(Application app);
        bool SaveApplicationRev(ApplicationRev appRev);
        bool UpdateApplicationRev(ApplicationRev appRev);

        bool SaveLangTranslatedTextCode(LangTranslatedTextCode langTranslatedTextCode);
        bool UpdateLangTranslatedTextCode(LangTranslatedTextCode langTranslatedTextCode);
        bool SaveTranslatedTextCode(Application application, TranslatedTextCode translatedTextCode);
        bool SaveTextCode(Application application, TextCode textCode);
        bool UpdateTextCode(Application application, TextCode textCode);
        bool UpdateTranslatedTextCode(Application application, TranslatedTextCode translatedTextCode);
        LangTranslatedTextCode FindLangTranslatedTextCodeById(Application application, string langTranslatedTextCodeId);
        LangTranslatedTextCode FindLangTranslatedTextCodeByLanguageCode(Application application, LanguageCode languageCode);
        TranslatedTextCode FindTranslatedTextCodeById(Application application, string translatedTextCodeId);
        TextCode FindTextCodeById(Application application, string textCodeId);
        bool RemoveTextCodeById(string textCodeId);
        bool RemoveTranslatedTextCodeById(string translatedTextCodeId);

        bool SaveScreen(Screen screen);
        bool UpdateScreen(Screen screen);
        bool RemoveScreen(string screenId);
        bool SaveStep(Step step);
        bool UpdateStep(Step step);
        bool RemoveStep(string stepId);
        bool UpdateComponent(Step step, UIComponentBase component);
    }
}
