/*
 * Drives the start screen. On construction it lists every application with its latest revision and
 * splits the saved runs into paused and finished lists according to their termination. Three
 * lazily created commands act on the current selections: start runs the selected application,
 * resume continues the selected paused run, and export writes the selected finished run to CSV.
 * Both start and resume call ManageApplicationLanguage to settle a language, fill an
 * ExeApplicationRevParams, hand it to the controller and then switch to the StartRunApplication
 * view. All repository, dialog and controller access goes through AppCtrlLocator.AppCtrl, which
 * must be set before this view model is built.
 */
using Melrivo.DataModel;
using static Melrivo.DataModel.DataModelDef;
using Melrivo.Launcher.Controllers;
using Melrivo.Launcher.Core;
using MoellonToolkit.CommonDlgs.Defs;
using MoellonToolkit.CommonDlgs.Impl;
using MoellonToolkit.MVVMBase;
using NLog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Melrivo.Launcher.ViewModels
{
    public class UCStartVM : UCBaseVM
    {
        #region Members and Properties

        // Description d'application sélectionnée
        private ApplicationDescVM _selectedApplicationVM = null;

        // Session d'exécution sélectionnée, en pause
        private ExeApplicationRevVM _selectedExeApplicationRevPausedVM = null;

        // Session d'exécution sélectionnée, terminée
        private ExeApplicationRevVM _selectedExeApplicationRevFinishedVM = null;

        // Le logger de la classe
        private static Logger logger = LogManager.GetCurrentClassLogger();

        // Liste des descriptions d'application à afficher
        public ObservableCollection<ApplicationDescVM> ListApplicationDescVM { get; set; }

        // Description d'application sélectionnée en cours
        public ApplicationDescVM SelectedApplicationDescVM
        {
            get { return _selectedApplicationVM; }
            // This is a plain setter with no change notification, and the start command's
            // can-execute check reads the backing field directly.
            set
            {
                _selectedApplicationVM = value;
            }
        }

        // Liste des sessions d'exécution sélectionnées, en pause
        public ObservableCollection<ExeApplicationRevVM> ListExeApplicationRevPausedVM { get; set; }

        // Session d'exécution sélectionnée, en pause
        public ExeApplicationRevVM SelectedExeApplicationRevPausedVM
        {
            get { return _selectedExeApplicationRevPausedVM; }
            set
            {
                _selectedExeApplicationRevPausedVM = value;
            }
        }

        // Liste des sessions d'exécution sélectionnées, terminée
        public ObservableCollection<ExeApplicationRevVM> ListExeApplicationRevFinishedVM { get; set; }

        // Session d'exécution sélectionnée, terminée
        public ExeApplicationRevVM SelectedExeApplicationRevFinishedVM
        {
            get { return _selectedExeApplicationRevFinishedVM; }
            set
            {
                _selectedExeApplicationRevFinishedVM = value;
            }
        }
        #endregion

        #region Commands
        //-------------------------------------------------
        //---------------- COMMAND --------------------
        //-------------------------------------------------
        private System.Windows.Input.ICommand _startRunApplicationCmd;
        //-------------------------------------------------
        private System.Windows.Input.ICommand _resumeExeApplicationRevCmd;
        //-------------------------------------------------
        private System.Windows.Input.ICommand _exportExecResultCmd;
        //-------------------------------------------------


        #endregion

        #region Ctor
        public UCStartVM()
        {
            // All three collections must exist before Init runs, because Init adds items to them;
            // they are created once here and afterwards only filled, never replaced.
            ListApplicationDescVM = new ObservableCollection<ApplicationDescVM>();
            ListExeApplicationRevPausedVM = new ObservableCollection<ExeApplicationRevVM>();
            ListExeApplicationRevFinishedVM = new ObservableCollection<ExeApplicationRevVM>();
            Init();
        }
        #endregion

        #region Public methods
        //-------------------------------------------------
        //---------------- COMMAND --------------------
        //-------------------------------------------------
        public System.Windows.Input.ICommand StartRunApplicationCmd
        {
            get
            {
                if (_startRunApplicationCmd == null)
                {
                    // Can-execute depends only on an application being selected. Init selects the
                    // first listed application, so this command is enabled whenever at least one
                    // application exists.
                    _startRunApplicationCmd = new RelayCommand((param) => DoStartRunApplication(), (param) => CanDoStartRunApplication());
                }
                return _startRunApplicationCmd;
            }
        }


        private bool CanDoStartRunApplication()
        {
            if (_selectedApplicationVM == null)
                return false;
            return true;
        }
        private void DoStartRunApplication()
        {
            string inputText;
            // Both prompt strings are looked up in the runner's main resource provider, using the
            // enum member's name as the key.
            string languageCodeTitle = AppCtrlLocator.AppCtrl.RunnerCore.MainResxProvider.GetText(SystemTextCode.LANGUAGECODE_SELECT_TITLE.ToString());
            string languageCodeQuestion = AppCtrlLocator.AppCtrl.RunnerCore.MainResxProvider.GetText(SystemTextCode.LANGUAGECODE_SELECT_QUESTION.ToString());

            // The run name is prompted for with "MyApp" pre-filled, and any result other than OK
            // aborts before anything is saved.
            if (AppCtrlLocator.AppCtrl.CommonDlg.ShowDlgInputText(languageCodeTitle, languageCodeQuestion, "MyApp", out inputText) != CommonDlgResult.OK)
                return;

            // A blank or whitespace-only name also aborts, so every started run has a non-blank
            // name.
            if (string.IsNullOrWhiteSpace(inputText))
                return;

            LanguageCode selectedLanguageCode;
            LangTranslatedTextCode selectedLangTranslatedTextCode;
            // Language selection comes after the name prompt, and cancelling it still aborts
            // before anything is saved.
            if (!ManageApplicationLanguage(_selectedApplicationVM.ApplicationDesc, out selectedLanguageCode, out selectedLangTranslatedTextCode))
                return;

            ExeApplicationRevParams exeParams = new ExeApplicationRevParams();
            exeParams.Name = inputText;
            exeParams.SelectedLanguageCode = selectedLanguageCode;
            exeParams.SelectedLangTranslatedTextCode = selectedLangTranslatedTextCode;
            // The params are persisted first, then handed to the controller together with the
            // selected application's revision, and only after that is the run view shown.
            AppCtrlLocator.AppCtrl.PrirevelReposit.ExecResult.SaveExeApplicationRevParams(exeParams);
            AppCtrlLocator.AppCtrl.SetApplicationRevToExecute(_selectedApplicationVM.ApplicationRev, exeParams);
            AppCtrlLocator.AppCtrl.ShowView(ViewDef.StartRunApplication);
        }
        //-------------------------------------------------


        public System.Windows.Input.ICommand ResumeExeApplicationRevCmd
        {
            get
            {
                if (_resumeExeApplicationRevCmd == null)
                {
                    // Resume is enabled only while a paused run is selected; Init leaves the
                    // paused selection empty, so the command starts disabled.
                    _resumeExeApplicationRevCmd = new RelayCommand((param) => DoResumeExeApplicationRevCmd(), (param) => CanDoResumeExeApplicationRevCmd());
                }
                return _resumeExeApplicationRevCmd;
            }
        }


        /// <summary>
        /// Only the paused selection is checked here: DoResumeExeApplicationRevCmd reads the
        /// paused run's own application.
        /// </summary>
        private bool CanDoResumeExeApplicationRevCmd()
        {
            if (_selectedExeApplicationRevPausedVM == null)
                return false;
            return true;
        }
        private void DoResumeExeApplicationRevCmd()
        {
            // Get I18n params
            LanguageCode selectedLanguageCode;
            LangTranslatedTextCode selectedLangTranslatedTextCode;
            // Both the language choice and the run name come from the paused run's application.
            if (!ManageApplicationLanguage(_selectedExeApplicationRevPausedVM.ApplicationDesc, out selectedLanguageCode, out selectedLangTranslatedTextCode))
                return;

            // Get Exe params
            ExeApplicationRevParams exeParams = new ExeApplicationRevParams();
            // Unlike the start path, the user is asked for no name here, and the params are not
            // saved to the repository before being handed to the controller.
            exeParams.Name = _selectedExeApplicationRevPausedVM.ApplicationDesc.Name;
            exeParams.SelectedLanguageCode = selectedLanguageCode;
            exeParams.SelectedLangTranslatedTextCode = selectedLangTranslatedTextCode;

            // The controller receives the stored run itself rather than an application revision,
            // and the same run view is then shown as for a new start.
            AppCtrlLocator.AppCtrl.SetExeApplicationRevToResume(_selectedExeApplicationRevPausedVM.ExeApplicationRev, exeParams);
            AppCtrlLocator.AppCtrl.ShowView(ViewDef.StartRunApplication);
        }

        public System.Windows.Input.ICommand ExportExecResultCmd
        {
            get
            {
                if (_exportExecResultCmd == null)
                {
                    // Export likewise needs a finished run to be selected, and it starts disabled
                    // because Init selects none.
                    _exportExecResultCmd = new RelayCommand((param) => DoExportExecResult(), (param) => CanDoExportExecResult());
                }
                return _exportExecResultCmd;
            }
        }


        private bool CanDoExportExecResult()
        {
            if (_selectedExeApplicationRevFinishedVM == null)
                return false;
            return true;
        }
        private void DoExportExecResult()
        {
            // The folder dialog opens on the current working directory, given as ".".
            string defaultPathName = ".";

            // Select folder to export
            string pathName;
            string folderName;
            // Any result from the folder dialog other than OK ends the method before
            // ExportExecResult is called.
            if (AppCtrlLocator.AppCtrl.CommonDlg.ShowDlgSelectFolder(defaultPathName, out folderName, out pathName) != CommonDlgResult.OK)
                return;

            // The two names from the dialog are joined with a backslash; for example, "C:\Out" and
            // "Run1" give "C:\Out\Run1". The export format is always CSV, and the bool result is
            // not checked.
            AppCtrlLocator.AppCtrl.ExportExecResult(ExecResultExportType.Csv, folderName + @"\" + pathName,
                _selectedExeApplicationRevFinishedVM.ApplicationDesc,
                _selectedExeApplicationRevFinishedVM.ApplicationRev,
                _selectedExeApplicationRevFinishedVM.ExeApplicationRev);
            return;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Init
        /// </summary>
        private void Init()
        {
            // Get all application
            IEnumerable<Melrivo.DataModel.Application> listApplication = AppCtrlLocator.AppCtrl.PrirevelReposit.BinMgr.GetListApplication();

            // Create ViewModel for all application
            foreach (Melrivo.DataModel.Application application in listApplication)
            {
                // Get last application rev
                ApplicationRev applicationRev = AppCtrlLocator.AppCtrl.PrirevelReposit.BinMgr.GetLastApplicationRev(application);

                // Clone application in ApplicationDesc
                ApplicationDescVM applicationDescVM = new ApplicationDescVM(application, applicationRev);

                // Each application is added together with its latest revision. The selection is
                // null only until the first item is added, so the first application becomes the
                // default choice.
                ListApplicationDescVM.Add(applicationDescVM);

                // Select first by default
                if (SelectedApplicationDescVM == null)
                    SelectedApplicationDescVM = applicationDescVM;
            }

            // Get all execution
            IEnumerable<ExeApplicationRev> listExeApplicationRev = AppCtrlLocator.AppCtrl.PrirevelReposit.ExecResult.GetListExeApplicationRev();

            // Create ViewModel for each exe application 
            foreach (ExeApplicationRev exeResAppRev in listExeApplicationRev)
            {
                // Found description in list
                Melrivo.DataModel.Application application = listApplication.Where(a => a.Id.Equals(exeResAppRev.ApplicationId)).FirstOrDefault();

                // Search applicationRev
                ApplicationRev applicationRev = AppCtrlLocator.AppCtrl.PrirevelReposit.BinMgr.FindApplicationRevById(exeResAppRev.ApplicationRevId);

                // The application is matched by Id in the list already loaded and is null when no
                // listed application has that Id; the revision is fetched separately by its own
                // id.
                ExeApplicationRevVM exeApplicationRevVM = new ExeApplicationRevVM(application, applicationRev, exeResAppRev);

                // Separate paused and finished
                if (exeResAppRev.Termination == ExeApplicationTermination.Pause)
                {
                    // Only a Pause termination puts a run in the paused list; every other
                    // termination value counts as finished.
                    ListExeApplicationRevPausedVM.Add(exeApplicationRevVM);
                }
                else
                    ListExeApplicationRevFinishedVM.Add(exeApplicationRevVM);
            }
        }

        /// <summary>
        /// Fills the language code and translated text code for the given application. It
        /// returns false only when the user cancels the language dialog.
        /// </summary>
        private bool ManageApplicationLanguage(Melrivo.DataModel.Application application, out LanguageCode selectedLanguageCode, out LangTranslatedTextCode selectedLangTranslatedTextCode)
        {
            // Both outputs are cleared first, so they are null when the method returns false after
            // a cancelled dialog.
            selectedLanguageCode = null;
            selectedLangTranslatedTextCode = null;
            // Manage language
            if (!application.I18nMgr.IsMultiLanguage || application.I18nMgr.ListLanguageCodeId.Count() == 1)
            {
                // The dialog is skipped for a single-language application or for one listing
                // exactly one language code. In that case the language comes from the default
                // language code id, and the text code comes from the first translated text code
                // id, so that list must not be empty for First to succeed.
                selectedLanguageCode = AppCtrlLocator.AppCtrl.PrirevelReposit.SettingsMgr.FindLanguageCodeById(application.I18nMgr.DefaultLanguageCodeId);
                selectedLangTranslatedTextCode = AppCtrlLocator.AppCtrl.PrirevelReposit.BinMgr.FindLangTranslatedTextCodeById(
                    application, application.I18nMgr.ListLangTranslatedTextCodeId.First());
                return true;
            }

            // Display list of language code
            List<DlgComboChoiceItem> listLanguageCode = new List<DlgComboChoiceItem>();
            // Each language code id is resolved through the settings manager and shown as its code
            // and name joined by a space, with the LanguageCode object itself stored on the item.
            foreach (string languageCodeId in application.I18nMgr.ListLanguageCodeId)
            {
                LanguageCode languageCode = AppCtrlLocator.AppCtrl.PrirevelReposit.SettingsMgr.FindLanguageCodeById(languageCodeId);
                DlgComboChoiceItem dlgChoice = new DlgComboChoiceItem(languageCode.Code + " " + languageCode.Name, languageCode);
                listLanguageCode.Add(dlgChoice);
            }

            // Select language
            DlgComboChoiceItem dlgChoiceOut = null;
            // No item is preselected, and any result other than OK returns false with both outputs
            // still null.
            if (AppCtrlLocator.AppCtrl.CommonDlg.ShowDlgComboChoice("Select the language", listLanguageCode, null, out dlgChoiceOut) != CommonDlgResult.OK)
                return false;

            // The chosen item carries the LanguageCode stored when the list was built, and the
            // translated text code is then looked up for that language within the application.
            selectedLanguageCode = dlgChoiceOut.Object as LanguageCode;
            selectedLangTranslatedTextCode = AppCtrlLocator.AppCtrl.PrirevelReposit.BinMgr.FindLangTranslatedTextCodeByLanguageCode(
                application, selectedLanguageCode);
            return true;
        }

        #endregion
    }
}
