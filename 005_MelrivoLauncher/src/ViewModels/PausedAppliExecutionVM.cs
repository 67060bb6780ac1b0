/*
 * Lists paused executions and lets the user resume or delete the selected one. Init, run by the
 * constructor and by Refresh, rebuilds the list from every stored execution record and keeps only
 * those whose termination is Pause, the exact complement of the finished list's filter. Resuming
 * resolves the language again and builds fresh run parameters named after the application. It
 * hands the paused record to the controller before switching to the run view. Deleting asks for
 * confirmation and then removes the record from the store and from the list.
 */
using Melrivo.DataModel;
using Melrivo.Launcher.ViewModels;
using MoellonToolkit.CommonDlgs.Defs;
using MoellonToolkit.CommonDlgs.Impl.Components;
using MoellonToolkit.MVVMBase;
using MoellonToolkit.CommonDlgs.Impl;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Melrivo.Launcher.Controllers;
using Melrivo.Launcher.Core;

namespace Melrivo.Launcher.ViewModels
{
    public class PausedAppliExecutionVM : ViewModelBase
    {
        #region public methods ============================
        //-------------------
        public PausedAppliExecutionVM()
        {
            // The collection must exist before Init, which clears and fills it.
            ListExeApplicationRevPausedVM = new ObservableCollectionExt<ExeApplicationRevVM>();
            Init();
        }

        //--------------------
        public void Refresh()
        {
            Init();
        }

        //--------------------
        public ObservableCollectionExt<ExeApplicationRevVM> ListExeApplicationRevPausedVM
        {
            get;
            set;
        }
        //--------------------
        private ExeApplicationRevVM _selectedExeApplicationRevPausedVM = null;
        /// <summary>
        /// The setter raises no change notification; the commands read the backing field to decide
        /// whether they can run.
        /// </summary>
        public ExeApplicationRevVM SelectedExeApplicationRevPausedVM
        {
            get
            {
                return _selectedExeApplicationRevPausedVM;
            }
            set
            {
                _selectedExeApplicationRevPausedVM = value;
            }
        }
        #endregion public methods ============================

        #region private methods ============================
        //-------------------------
        private void Init()
        {
            ListExeApplicationRevPausedVM.Clear();
            // A reload drops the selection, which disables both commands until a row is picked.
            _selectedExeApplicationRevPausedVM = null;

            IEnumerable<ExeApplicationRev> listExeApplicationRev = AppCtrlLocator.AppCtrl.PrirevelReposit.ExecResult.GetListExeApplicationRev();
            foreach (ExeApplicationRev exeApplicationRev in listExeApplicationRev)
            {
                Application application = AppCtrlLocator.AppCtrl.PrirevelReposit.BinMgr.FindApplicationById(exeApplicationRev.ApplicationId);
                ApplicationRev applicationRev = AppCtrlLocator.AppCtrl.PrirevelReposit.BinMgr.FindApplicationRevById(exeApplicationRev.ApplicationRevId);
                // A row view model is built for each record, but only paused ones are kept. With
                // five stored runs of which two are paused, the list gets those two in repository
                // order.
                ExeApplicationRevVM exeAppRevVM = new ExeApplicationRevVM(application, applicationRev, exeApplicationRev);

                if (exeApplicationRev.Termination == ExeApplicationTermination.Pause)
                {
                    ListExeApplicationRevPausedVM.Add(exeAppRevVM);
                }
            }
        }

        //--------------------
        private bool ManageApplicationLanguage(Application application, out LanguageCode selectedLanguageCode, out LangTranslatedTextCode selectedLangTranslatedTextCode)
        {
            // This follows the same rule as the start path, but the application comes from the
            // paused row. When the application is not multi-language, or lists exactly one
            // language id, the default language id and the first translated-text code id are used
            // without a dialog. First throws on an empty id list.
            selectedLanguageCode = null;
            selectedLangTranslatedTextCode = null;

            // only one language available, no need to ask the user
            if (!application.I18nMgr.IsMultiLanguage || application.I18nMgr.ListLanguageCodeId.Count() == 1)
            {
                selectedLanguageCode = AppCtrlLocator.AppCtrl.PrirevelReposit.SettingsMgr.FindLanguageCodeById(application.I18nMgr.DefaultLanguageCodeId);
                selectedLangTranslatedTextCode = AppCtrlLocator.AppCtrl.PrirevelReposit.BinMgr.FindLangTranslatedTextCodeById(application, application.I18nMgr.ListLangTranslatedTextCodeId.First());
                return true;
            }

            // Otherwise each listed language id becomes a combo entry labelled with its code and
            // name; for example, code fr and name French give "fr French".
            List<DlgComboChoiceItem> listItem = new List<DlgComboChoiceItem>();
            foreach (string languageCodeId in application.I18nMgr.ListLanguageCodeId)
            {
                LanguageCode languageCode = AppCtrlLocator.AppCtrl.PrirevelReposit.SettingsMgr.FindLanguageCodeById(languageCodeId);
                listItem.Add(new DlgComboChoiceItem(languageCode.Code + " " + languageCode.Name, languageCode));
            }

            DlgComboChoiceItem selectedItem = null;
            // Nothing is preselected. Cancel or any other non-OK answer returns false, and the
            // resume is dropped.
            if (AppCtrlLocator.AppCtrl.CommonDlg.ShowDlgComboChoice("Select the language", listItem, null, out selectedItem) != CommonDlgResult.btn1_Yes_Ok)
                return false;

            selectedLanguageCode = selectedItem.Object as LanguageCode;
            // The translated-text code matching the chosen language is looked up within the same
            // application.
            selectedLangTranslatedTextCode = AppCtrlLocator.AppCtrl.PrirevelReposit.BinMgr.FindLangTranslatedTextCodeByLanguageCode(application, selectedLanguageCode);
            return true;
        }

        #endregion private methods ============================

        #region commands ============================
        //--------------------
        private ICommand _resumeExeApplicationRevCmd = null;
        public ICommand ResumeExeApplicationRevCmd
        {
            get
            {
                if (_resumeExeApplicationRevCmd == null)
                {
                    // The command is built lazily and cached; its can-execute check requires a
                    // selected row.
                    _resumeExeApplicationRevCmd = new RelayCommand(param => this.DoResumeExeApplicationRevCmd(),
                                           param => this.CanDoResumeExeApplicationRevCmd());
                }
                return _resumeExeApplicationRevCmd;
            }
        }

        //---------------------
        private Boolean CanDoResumeExeApplicationRevCmd()
        {
            if (_selectedExeApplicationRevPausedVM == null)
                return false;
            return true;
        }

        //--------------------
        private void DoResumeExeApplicationRevCmd()
        {
            LanguageCode selectedLanguageCode;
            LangTranslatedTextCode selectedLangTranslatedTextCode;
            // The language is asked again at each resume; the paused record is not consulted for
            // it.
            if (ManageApplicationLanguage(_selectedExeApplicationRevPausedVM.ApplicationDesc, out selectedLanguageCode, out selectedLangTranslatedTextCode) == false)
                return;

            ExeApplicationRevParams exeAppRevParams = new ExeApplicationRevParams();
            // The run is named after the application. Unlike a new start, these parameters are not
            // saved to the execution results here.
            exeAppRevParams.Name = _selectedExeApplicationRevPausedVM.ApplicationDesc.Name;
            exeAppRevParams.SelectedLanguageCode = selectedLanguageCode;
            exeAppRevParams.SelectedLangTranslatedTextCode = selectedLangTranslatedTextCode;

            // The paused record itself is passed along with the fresh parameters, and the view
            // then switches to the run view.
            AppCtrlLocator.AppCtrl.SetExeApplicationRevToResume(_selectedExeApplicationRevPausedVM.ExeApplicationRev, exeAppRevParams);
            AppCtrlLocator.AppCtrl.ShowView(ViewDef.StartRunApplication);
        }
        //####### delete paused execution =========================
        private ICommand _deletePausedExecutionCmd = null;
        public ICommand DeletePausedExecutionCmd
        {
            get
            {
                if (_deletePausedExecutionCmd == null)
                {
                    // This uses the same lazy, cached command pattern.
                    _deletePausedExecutionCmd = new RelayCommand(param => this.DoDeletePausedExecutionCmd(),
                                           param => this.CanDoDeletePausedExecutionCmd());
                }
                return _deletePausedExecutionCmd;
            }
        }
        //---------------------
        private Boolean CanDoDeletePausedExecutionCmd()
        {
            if (_selectedExeApplicationRevPausedVM == null)
                return false;
            return true;
        }

        //--------------------
        private void DoDeletePausedExecutionCmd()
        {
            string winCaption = "Remove the paused application execution";
            string query = "Do you confirm the deletion of the paused application execution?";

            // Any answer other than OK leaves the store and the list untouched.
            if (AppCtrlLocator.AppCtrl.CommonDlg.ShowQuestion(WHSize.SMALL, winCaption, query) != CommonDlgResult.btn1_Yes_Ok)
            {
                return;
            }
            // The store is updated first. The bound row is then removed and the selection cleared,
            // which disables both commands.
            AppCtrlLocator.AppCtrl.RunnerCore.DeleteExeApplicationRev(_selectedExeApplicationRevPausedVM.ExeApplicationRev);
            ListExeApplicationRevPausedVM.Remove(_selectedExeApplicationRevPausedVM);
            _selectedExeApplicationRevPausedVM = null;
        }


        #endregion commands ============================
    }
}
