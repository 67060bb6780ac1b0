/*
 * Declares the editor's dialogs as Show and Close pairs: about, step place list configuration,
 * test runs at application revision, screen and step scope, and editing a translated text code.
 * Show returns a CommonDlgResult and Close a bool. SetMainWindow receives the window the dialogs
 * belong to.
 */
namespace Melrivo.Editor.Controllers
{
  using Melrivo.DataModel;
  using Melrivo.Editor.Core;
  using Melrivo.Editor.ViewModels;
  using MoellonToolkit.CommonDlgs.Defs;
  using System.Windows;

  public interface IAppDlg
  {
    void SetMainWindow(Window mainWindow);

    CommonDlgResult ShowDlgAbout();
    bool CloseDlgAbout();

    CommonDlgResult ShowDlgConfigStepPlaceList(StepModel stepModel,Step step);
    bool CloseDlgConfigStepPlaceList();

    CommonDlgResult ShowDlgTestRunApplicationRev(DataModel.Application application, ApplicationRev applicationRev);
    bool CloseDlgTestRunApplicationRev();

    CommonDlgResult ShowDlgTestRunScreen(DataModel.Application application, ApplicationRev applicationRev, Screen screen);
    bool CloseDlgTestRunScreen();

    CommonDlgResult ShowDlgTestRunStep(DataModel.Application application, ApplicationRev applicationRev, Screen screen, Step step);
    bool CloseDlgTestRunStep();


    /// <summary>
    /// The action value selects create, edit or create-or-use; textCodeIn and translatedTextCodeIn
    /// are inputs, and the two out parameters return the text code and translation the dialog ends
    /// with.
    /// </summary>
    CommonDlgResult ShowDlgEditTranslatedTextCode(PrirevelEditorCore editorCore, DlgEditTranslatedTextCodeAction action,
      DataModel.Application application, LangTranslatedTextCode langTranslatedTextCode, LanguageCode languageCode, TextCode textCodeIn, TranslatedTextCode translatedTextCodeIn, out TextCode textCode, out TranslatedTextCode translatedTextCode);
    bool CloseDlgEditTranslatedTextCode();
  }
}
