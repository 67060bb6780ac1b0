/*
 * Opens the editor's modal dialogs, each owned by the main window passed to SetMainWindow. Every
 * Show method follows the same pattern. It builds the dialog's view model, gives it a DoCloseView
 * action bound to the matching Close method, and stores the new window in a field. It then blocks
 * in ShowDialog and finally returns the view model's DlgResult. The Close methods close the stored
 * window through its dispatcher, clear the field, and return false when no dialog of that kind is
 * stored. The translation dialog also copies the resulting text code and translation from its view
 * model into out parameters.
 */
using MoellonToolkit.CommonDlgs.Defs;
using System.Windows;
using Melrivo.UI.common;
using Melrivo.UI.common.Views;
using Melrivo.UI.common.ViewModels;
using Melrivo.Editor.Views;
using Melrivo.Editor.ViewModels;
using Melrivo.Launcher.Core;
using System.Windows.Threading;
using Melrivo.DataModel;
using Melrivo.Editor.Core;
using Melrivo.DataModel.Edit;

namespace Melrivo.Editor.Controllers
{
    public class AppDlg : IAppDlg
    {

        /// <summary>
        /// Used as the owner of every dialog. It stays null until SetMainWindow is called.
        /// </summary>
        Window _mainWindow;

        /// <summary>
        /// There is one field per dialog kind. Each field is set when its Show method opens the
        /// window and cleared by the matching Close method.
        /// </summary>
        DlgAbout _dlgAbout;

        DlgConfigStepPlaceList _dlgConfigStepPlaceList;

        DlgTestRunApplicationRev _dlgTestRunApplicationRev;
        DlgTestRunScreen _dlgTestRunScreen;
        DlgTestRunStep _dlgTestRunStep;

        DlgEditTranslatedTextCode _dlgEditTranslatedTextCode;


        public void SetMainWindow(Window mainWindow)
        {
            _mainWindow = mainWindow;
        }


        /// <summary>
        /// ShowDialog blocks until the window closes, so DlgResult is read after the view model has
        /// had its chance to set it.
        /// </summary>
        public CommonDlgResult ShowDlgAbout()
        {
            DlgAboutVM vm = new DlgAboutVM(DataModelDef.MelrivoSoftware.Editor);
            // DoCloseView lets the view model close its window without holding a reference to the
            // view.
            vm.DoCloseView = new System.Action(() => CloseDlgAbout());

            _dlgAbout = new DlgAbout();
            _dlgAbout.Owner= _mainWindow;
            _dlgAbout.DataContext = vm;
            _dlgAbout.ShowDialog();
            return vm.DlgResult;
        }

        public bool CloseDlgAbout()
        {
            if (_dlgAbout == null)  return false;
            // Dispatcher.Invoke runs Close on the window's own thread, so the close also works
            // when DoCloseView is called from another thread.
            _dlgAbout.Dispatcher.Invoke(new System.Action(() => _dlgAbout.Close()));
            // Clearing the field makes a second close call return false instead of closing again.
            _dlgAbout = null;
            return true;
            
        }

        /// <summary>
        /// The view model receives both the step model and the step whose place list is configured.
        /// </summary>
        public CommonDlgResult ShowDlgConfigStepPlaceList(StepModel stepModel, Step step)
        {
            DlgConfigStepPlaceListVM vm = new DlgConfigStepPlaceListVM(stepModel, step);
            vm.DoCloseView = new System.Action(() => CloseDlgConfigStepPlaceList());

            _dlgConfigStepPlaceList = new DlgConfigStepPlaceList();
            _dlgConfigStepPlaceList.Owner = _mainWindow;
            _dlgConfigStepPlaceList.DataContext = vm;
            _dlgConfigStepPlaceList.ShowDialog();
            return vm.DlgResult;
        }

        public bool CloseDlgConfigStepPlaceList()
        {
            if (_dlgConfigStepPlaceList == null) return false;
            _dlgConfigStepPlaceList.Dispatcher.Invoke(new System.Action(() => _dlgConfigStepPlaceList.Close()));
            _dlgConfigStepPlaceList = null;
            return true;
        }



        /// <summary>
        /// The test run covers a whole application revision, so only the application and the
        /// revision are passed.
        /// </summary>
        public CommonDlgResult ShowDlgTestRunApplicationRev(Melrivo.DataModel.Application application, ApplicationRev applicationRev)
        {

            DlgTestRunApplicationRevVM vm = new DlgTestRunApplicationRevVM(application, applicationRev);
            vm.DoCloseView = new System.Action(() => CloseDlgTestRunApplicationRev());

            _dlgTestRunApplicationRev = new DlgTestRunApplicationRev();
            _dlgTestRunApplicationRev.Owner = _mainWindow;
            _dlgTestRunApplicationRev.DataContext = vm;
            _dlgTestRunApplicationRev.ShowDialog();
            return vm.DlgResult;
        }

        public bool CloseDlgTestRunApplicationRev()
        {
            if (_dlgTestRunApplicationRev == null) return false;
            _dlgTestRunApplicationRev.Dispatcher.Invoke(new System.Action(() => _dlgTestRunApplicationRev.Close()));
            _dlgTestRunApplicationRev = null;
            return true;
        }

        /// <summary>
        /// Same as the revision test run, narrowed to one screen of that revision.
        /// </summary>
        public CommonDlgResult ShowDlgTestRunScreen(Melrivo.DataModel.Application application, ApplicationRev applicationRev, Screen screen)
        {

            DlgTestRunScreenVM vm = new DlgTestRunScreenVM(application, applicationRev, screen);
            vm.DoCloseView = new System.Action(() => CloseDlgTestRunScreen());

            _dlgTestRunScreen = new DlgTestRunScreen();
            _dlgTestRunScreen.Owner = _mainWindow;
            _dlgTestRunScreen.DataContext = vm;
            _dlgTestRunScreen.ShowDialog();
            return vm.DlgResult;
        }

        public bool CloseDlgTestRunScreen()
        {
            if (_dlgTestRunScreen == null) return false;
            _dlgTestRunScreen.Dispatcher.Invoke(new System.Action(() => _dlgTestRunScreen.Close()));
            _dlgTestRunScreen = null;
            return true;
        }

        /// <summary>
        /// Same again, narrowed to a single step within the given screen.
        /// </summary>
        public CommonDlgResult ShowDlgTestRunStep(Melrivo.DataModel.Application application, ApplicationRev applicationRev, Screen screen, Step step)
        {

            DlgTestRunStepVM vm = new DlgTestRunStepVM(application, applicationRev, screen , step);
            vm.DoCloseView = new System.Action(() => CloseDlgTestRunStep());

            _dlgTestRunStep = new DlgTestRunStep();
            _dlgTestRunStep.Owner = _mainWindow;
            _dlgTestRunStep.DataContext = vm;
            _dlgTestRunStep.ShowDialog();
            return vm.DlgResult;
        }

        public bool CloseDlgTestRunStep()
        {
            if (_dlgTestRunStep == null) return false;
            _dlgTestRunStep.Dispatcher.Invoke(new System.Action(() => _dlgTestRunStep.Close()));
            _dlgTestRunStep = null;
            return true;
        }

        #region REGION2.EDIT-TRANSLATION


        /// <summary>
        /// Call this method to edit of create a translation with a language for a TextCode.
        /// </summary>
        /// <param name="action">Sets the action (edit, create) of the dlg </param>
        /// <param name="application">The application</param>
        /// <param name="langTranslatedTextCode">The language (Thai, Dutch, ..) for the translation. Inside there is the context also. If langTranslatedTextCode is null then the contect default is used. Text Code must exist</param>
        /// <param name="languageCode">Set Language, only if langTranslatedTextCode is null</param>
        /// <param name="textCodeIn">Set the text code to adapt. Only if langTranslatedTextCode is null. Corresponds to the context</param>
        /// <param name="translatedTextCodeIn">Set the translated text (corresponding to the context and the language) to edit. Only if langTranslatedTextCode is null.</param>
        public CommonDlgResult ShowDlgEditTranslatedTextCode(PrirevelEditorCore editorCore, DlgEditTranslatedTextCodeAction action
            , Melrivo.DataModel.Application application
            , LangTranslatedTextCode langTranslatedTextCode, LanguageCode languageCode, TextCode textCodeIn, TranslatedTextCode translatedTextCodeIn
            , out TextCode textCode, out TranslatedTextCode translatedTextCode)
        {
            DlgEditTranslatedTextCodeVM vm = new DlgEditTranslatedTextCodeVM(editorCore, action, application, langTranslatedTextCode, languageCode, textCodeIn, translatedTextCodeIn);
            vm.DoCloseView = new System.Action(() => CloseDlgEditTranslatedTextCode());

            _dlgEditTranslatedTextCode = new DlgEditTranslatedTextCode();
            _dlgEditTranslatedTextCode.Owner = _mainWindow;
            _dlgEditTranslatedTextCode.DataContext = vm;
            _dlgEditTranslatedTextCode.ShowDialog();
            // Both out values are copied whatever the dialog result, so callers tell the outcomes
            // apart by the returned DlgResult.
            textCode = vm.TextCode;
            translatedTextCode = vm.TranslatedTextCode;
            return vm.DlgResult;
        }

        public bool CloseDlgEditTranslatedTextCode()
        {
            if (_dlgEditTranslatedTextCode == null) return false;
            _dlgEditTranslatedTextCode.Dispatcher.Invoke(new System.Action(() => _dlgEditTranslatedTextCode.Close()));
            _dlgEditTranslatedTextCode = null;
            return true;
        }


        #endregion REGION2.EDIT-TRANSLATION




    }
}
