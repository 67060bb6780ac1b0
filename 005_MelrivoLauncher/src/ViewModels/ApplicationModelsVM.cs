/*
 * Lists the available applications, each paired with its latest revision, and starts a new run of
 * the selected one. Init, called by the constructor and by Refresh, rebuilds the list from the
 * repository and selects the first entry. Starting asks for a run name and then resolves the
 * language. It then saves the run parameters to the execution results, hands the revision and
 * parameters to the controller and switches to the run view. Cancelling either dialog stops the
 * chain before anything is saved.
 */
using Melrivo.DataModel;
using MoellonToolkit.CommonDlgs.Defs;
using MoellonToolkit.CommonDlgs.Impl.Components;
using MoellonToolkit.MVVMBase;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Melrivo.Launcher.Controllers;
using Melrivo.Launcher.Core;

namespace Melrivo.Launcher.ViewModels
{
    public class ApplicationModelsVM : ViewModelBase
    {
        #region public methods ============================
        public ApplicationModelsVM()
        {
            // The collection is created before Init, which clears and fills it.
            ListApplicationDescVM = new ObservableCollectionExt<ApplicationDescVM>();
            Init();
        }

        //--------------------
        public void Refresh()
        {
            Init();
        }

        //--------------------
        public ObservableCollectionExt<ApplicationDescVM> ListApplicationDescVM 
        { 
            get; 
            set; 
        }
        //--------------------
        private ApplicationDescVM _selectedApplicationVM = null;
        public ApplicationDescVM SelectedApplicationDescVM 
        { 
            get
            {
                return _selectedApplicationVM;
            }
            set
            {
                // The change is raised, so a selection set from code, as by Init, reaches the view.
                _selectedApplicationVM = value;
                RaisePropertyChanged("SelectedApplicationDescVM");
            }
        }
        #endregion public methods ============================

        #region private methods ============================
        private void Init()
        {
            ListApplicationDescVM.Clear();
            // The field is cleared directly, without a change notification, so the first-item
            // check in the loop below sees null and picks a new selection.
            _selectedApplicationVM = null;
            // collect all Application and take the last revision of each Application
            IEnumerable<Application> listApplication = AppCtrlLocator.AppCtrl.PrirevelReposit.BinMgr.GetListApplication();
            foreach (Application application in listApplication)
            {
                // Only the last revision is wrapped, so older revisions of the same application do
                // not appear in the list.
                ApplicationRev applicationRev = AppCtrlLocator.AppCtrl.PrirevelReposit.BinMgr.GetLastApplicationRev(application);
                ApplicationDescVM applicationDescVM = new ApplicationDescVM(application, applicationRev);
                ListApplicationDescVM.Add(applicationDescVM);
                // The first application returned becomes the selection. With no applications the
                // selection stays null and the start command is disabled.
                if (SelectedApplicationDescVM == null)
                    SelectedApplicationDescVM = applicationDescVM;
            }
        }

        //--------------------
        private bool ManageApplicationLanguage(out LanguageCode selectedLanguageCode, out LangTranslatedTextCode selectedLangTranslatedTextCode)
        {
            selectedLanguageCode = null;
            selectedLangTranslatedTextCode = null;
            // This needs a selection; callers reach it only through the start command, whose
            // can-execute check requires one.
            Application application = _selectedApplicationVM.ApplicationDesc;

            // only one language available, no need to ask the user
            if (!application.I18nMgr.IsMultiLanguage || application.I18nMgr.ListLanguageCodeId.Count() == 1)
            {
                // This branch runs when the application is not multi-language, whatever its id
                // count, or when exactly one id is listed. It uses the default language id rather
                // than the listed one, together with the first translated-text code id, and First
                // throws if that id list is empty.
                selectedLanguageCode = AppCtrlLocator.AppCtrl.PrirevelReposit.SettingsMgr.FindLanguageCodeById(application.I18nMgr.DefaultLanguageCodeId);
                selectedLangTranslatedTextCode = AppCtrlLocator.AppCtrl.PrirevelReposit.BinMgr.FindLangTranslatedTextCodeById(application, application.I18nMgr.ListLangTranslatedTextCodeId.First());
                return true;
            }

            // Each combo entry shows the code and the name separated by a space and carries the
            // language code object, which is read back after the choice.
            List<DlgComboChoiceItem> listItem = new List<DlgComboChoiceItem>();
            foreach (string languageCodeId in application.I18nMgr.ListLanguageCodeId)
            {
                LanguageCode languageCode = AppCtrlLocator.AppCtrl.PrirevelReposit.SettingsMgr.FindLanguageCodeById(languageCodeId);
                listItem.Add(new DlgComboChoiceItem(languageCode.Code + " " + languageCode.Name, languageCode));
            }

            DlgComboChoiceItem selectedItem = null;
            // No item is preselected. Any answer other than OK returns false, so the caller
            // abandons the start.
            if (AppCtrlLocator.AppCtrl.CommonDlg.ShowDlgComboChoice("Select the language", listItem, null, out selectedItem) != CommonDlgResult.btn1_Yes_Ok)
                return false;

            selectedLanguageCode = selectedItem.Object as LanguageCode;
            // The translated-text code is looked up from the chosen language within this
            // application.
            selectedLangTranslatedTextCode = AppCtrlLocator.AppCtrl.PrirevelReposit.BinMgr.FindLangTranslatedTextCodeByLanguageCode(application, selectedLanguageCode);
            return true;
        }
        #endregion private methods ============================


        #region commands ============================
        //--------------------
        private ICommand _startRunApplicationCmd = null;
        public ICommand StartRunApplicationCmd
        {
            get
            {
                if( _startRunApplicationCmd == null )
                {
                    // The command is built once, on first read, and cached; its enable state
                    // follows the selection.
                    _startRunApplicationCmd = new RelayCommand(param => this.DoStartRunApplication(),
                                           param => this.CanDoStartRunApplication());
                }
                return _startRunApplicationCmd;
            }
        }
        //---------------------
        private Boolean CanDoStartRunApplication()
        {
            if (_selectedApplicationVM == null)
                return false;
            return true;
        }

        //--------------------
        private void DoStartRunApplication()
        {
            Melrivo.Core.Common.MediaResxProvider resxProvider = AppCtrlLocator.AppCtrl.RunnerCore.MainResxProvider;
            // The captions come from the main resource provider, keyed by the name of the enum
            // member.
            string winCaption = resxProvider.GetText(Melrivo.DataModel.DataModelDef.SystemTextCode.DlgBoxInputExeApplicationNameTitle.ToString());
            string fieldCaption = resxProvider.GetText(Melrivo.DataModel.DataModelDef.SystemTextCode.DlgBoxInputExeApplicationNameText.ToString());

            string name;

            // The name field is prefilled with MyApp. A blank or whitespace-only name ends the
            // command silently.
            if (AppCtrlLocator.AppCtrl.CommonDlg.ShowDlgInputText(winCaption, fieldCaption, "MyApp", out name) == CommonDlgResult.btn1_Yes_Ok)
            {
                if (String.IsNullOrWhiteSpace(name))
                    return;

                LanguageCode selectedLanguageCode;
                LangTranslatedTextCode selectedLangTranslatedTextCode;
                if (ManageApplicationLanguage(out selectedLanguageCode, out selectedLangTranslatedTextCode) == false)
                    return;

                ExeApplicationRevParams exeAppRevParams = new ExeApplicationRevParams();
                exeAppRevParams.Name = name;
                exeAppRevParams.SelectedLanguageCode = selectedLanguageCode;
                exeAppRevParams.SelectedLangTranslatedTextCode = selectedLangTranslatedTextCode;
                // The parameters are saved before the controller is told which revision to run,
                // and the view switch comes last.
                AppCtrlLocator.AppCtrl.PrirevelReposit.ExecResult.SaveExeApplicationRevParams(exeAppRevParams);

                AppCtrlLocator.AppCtrl.SetApplicationRevToExecute(_selectedApplicationVM.ApplicationRev, exeAppRevParams);
                AppCtrlLocator.AppCtrl.ShowView(ViewDef.StartRunApplication);
            }
        }

        #endregion commands ============================
    }
}
