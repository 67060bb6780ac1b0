/*
 * Lets the user edit a label's text in one language through dialogs. The constructor receives the
 * label's text code and translation already resolved, and the shown text starts from that
 * translation. DoEditComponentText picks the path. If the application is not multi-language, a
 * single input box updates the existing translation or creates a new text code and translation.
 * Otherwise the user chooses an action and possibly an existing code, and then the translated-text
 * editor opens. Both paths store the result in _text and raise Text by hand, because the Text
 * setter ignores writes from the view.
 */
using Melrivo.DataModel;
using Melrivo.Reposit.Contract;
using Melrivo.Editor.Controllers;
using Melrivo.Editor.Core;
using MoellonToolkit.CommonDlgs.Defs;
using MoellonToolkit.MVVMBase;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Melrivo.Editor.ViewModels
{
    public class UILabelFieldsVM : UIComponentFieldsBaseVM
    {
        #region Members of the class
        PrirevelEditorCore _prirevelEditorCore;

        Application _application;
        Step _step;

        /// <summary>
        /// Translation context for one language, fixed at construction; _textCode and
        /// _translatedTextCode are replaced when an edit creates or picks another code.
        /// </summary>
        LangTranslatedTextCode _langTranslatedTextCode;
        LanguageCode _languageCode;
        TextCode _textCode;
        TranslatedTextCode _translatedTextCode;

        string _text = "";

        ICommand _editComponentTextCmd;
        #endregion

        #region Constructors of the class
        public UILabelFieldsVM(PrirevelEditorCore prirevelEditorCore, Application application, Step step, UILabel uiLabel, 
            LangTranslatedTextCode langTranslatedTextCode, LanguageCode languageCode, TextCode textCode, TranslatedTextCode translatedTextCode)
        {
            _prirevelEditorCore = prirevelEditorCore;

            _application = application;
            _step = step;
            this.UILabel = uiLabel;

            _langTranslatedTextCode = langTranslatedTextCode;
            _languageCode = languageCode;

            _textCode = textCode;
            _translatedTextCode = translatedTextCode;

            // With no translation the text stays empty, and the first single-language edit takes
            // the create branch.
            if (_translatedTextCode != null)
                _text = _translatedTextCode.Text;
        }
        #endregion

        #region Properties of the class
        //
        // Commands
        public ICommand EditComponentTextCmd
        {
            get
            {
                // Created on first access and reused afterwards.
                if (_editComponentTextCmd == null)
                {
                    _editComponentTextCmd = new RelayCommand(
                        param => this.DoEditComponentText(),
                        param => this.CanDoEditComponentText()
                        );
                }
                return _editComponentTextCmd;
            }
        }

        public UILabel UILabel
        {
            get;
            set;
        }
        public string Text
        {
            get { return _text; }
            // Writes from the view are dropped; the text changes only through
            // EditComponentTextCmd.
            set { }
        }

        #endregion

        #region Methods of the class

        #region Implementation of EditComponentTextCmd
        private bool CanDoEditComponentText()
        {
            return true;
        }
        private void DoEditComponentText()
        {
            // Single-language applications use a plain input box, and multi-language ones go
            // through the action and text code choices.
            if (!_application.I18nMgr.IsMultiLanguage)
            {
                EditComponentTextNotSet();
                return;
            }

            EditComponentTextMultiLanguages();
        }

        void EditComponentTextNotSet()
        {
            String text;
            string title = "Input";
            string question = "Edit the label text:";
            // The current text pre-fills the box; on cancel nothing is saved.
            if (AppCtrlLocator.AppCtrl.CommonDlg.ShowDlgInputText(title, question, _text, out text) != CommonDlgResult.Ok)
                return;

            string codeText;
            // When a translation already exists, only its text changes and is saved, and the label
            // keeps the same text code.
            if (_translatedTextCode != null)
            {
                _translatedTextCode.Text = text;
                _prirevelEditorCore.PrirevelReposit.BinMgr.UpdateTranslatedTextCode(_application, _translatedTextCode);
            }
            else
            {
                // Creation of TextCode and TranslatedText
                _prirevelEditorCore.I18nCore.GenerateTextCodeFromText(_application, text, out codeText);
                // The language table is looked up here by language code rather than taken from the
                // constructor; codeText, derived from the typed text just above, names the new
                // code.
                LangTranslatedTextCode currLanguageTextCode = _prirevelEditorCore.PrirevelReposit.BinMgr.FindLangTranslatedTextCodeByLanguageCode(_application, _languageCode);
                _prirevelEditorCore.I18nCore.CreateTextCodeAndTranslatedText(_application, currLanguageTextCode, codeText, text, out _textCode, out _translatedTextCode);
                // Links the label to the new code; because _translatedTextCode is now set, the
                // next edit takes the update branch.
                AppCtrlLocator.AppCtrl.EditorCore.UpdateUILabelTextCode(_step, UILabel, _textCode.Id);
            }

            // Raised by hand because the Text setter does nothing.
            _text = text;
            RaisePropertyChanged("Text");
        }

        void EditComponentTextMultiLanguages()
        {
            DlgEditTranslatedTextCodeAction dlgEditTranslatedTextCodeAction;
            bool selectTextCode;
            // Cancelling the action choice, or a choice that matches no known tag, ends the edit.
            if (!this.UserSelectAction(this.UILabel, out dlgEditTranslatedTextCodeAction, out selectTextCode))
                return;

            // Defaults to the label's current code and translation, which are replaced only when
            // the user picks another code.
            TextCode textCodeInDlg = _textCode;
            TranslatedTextCode translatedTextCodeInDlg = _translatedTextCode;
            if (selectTextCode)
            {
                if (!this.UserSelectTextCode(_languageCode, out textCodeInDlg, out translatedTextCodeInDlg))
                    return;
            }


            TextCode newTextCode;
            TranslatedTextCode newTranslatedTextCode;

            // The dialog hands back the code and translation to use; any result other than Ok
            // leaves the label and this view model's state untouched.
            if (AppCtrlLocator.AppCtrl.AppDlg.ShowDlgEditTranslatedTextCode(_prirevelEditorCore,
                dlgEditTranslatedTextCodeAction, _application, _langTranslatedTextCode, _languageCode,
                textCodeInDlg, translatedTextCodeInDlg, out newTextCode, out newTranslatedTextCode) != CommonDlgResult.Ok)
                return;

            _textCode = newTextCode;
            _translatedTextCode = newTranslatedTextCode;

            // Points the label at the returned code's id, whether it is a new code or the one that
            // was edited.
            AppCtrlLocator.AppCtrl.EditorCore.UpdateUILabelTextCode(_step, UILabel, _textCode.Id);

            _text = newTranslatedTextCode.Text;
            RaisePropertyChanged("Text");

            // Announces the text code list change through the controller.
            AppCtrlLocator.AppCtrl.RaiseEventListTextCodeChanged();
        }

        /// <summary>
        /// Turns the user's choice into a dialog action and a flag that says whether an existing
        /// code must be picked first; returns false when the user cancels.
        /// </summary>
        bool UserSelectAction(UILabel uiLabel, out DlgEditTranslatedTextCodeAction action, out bool selectTextCode)
        {
            selectTextCode = false;
            action = DlgEditTranslatedTextCodeAction.Create;

            DlgComboChoiceItem itemSelected = null;
            DlgComboChoiceItem itemCell;
            List<DlgComboChoiceItem> listItems = new List<DlgComboChoiceItem>();
            // The choices offered depend on whether the label already has a text code id, and the
            // first choice in each case is preselected.
            if (string.IsNullOrEmpty(uiLabel.TextCodeId))
            {
                //
                // This label has no text code
                // Possibles Actions :
                //  - create a new text code and translated text for an input text
                //  - use an existing text code
                DlgComboChoiceItem createNew = new DlgComboChoiceItem("Create new", "CreateNew");
                listItems.Add(createNew);
                itemSelected = createNew;
                DlgComboChoiceItem useExisting = new DlgComboChoiceItem("Use/Edit existing", "UseEditExisting");
                listItems.Add(useExisting);
            }
            else
            {
                //
                // This label has a text code already
                // Possibles Actions :
                //  - use an existing text code
                //  - remove text code and create a new one
                //  - remove text code and Reuse
                DlgComboChoiceItem useExisting = new DlgComboChoiceItem("Use/Edit existing", "UseEditExisting");
                listItems.Add(useExisting);
                itemSelected = useExisting;
                DlgComboChoiceItem removeTextCodeCreate = new DlgComboChoiceItem("Remove and create new", "RemoveCreateNew");
                listItems.Add(removeTextCodeCreate);
                DlgComboChoiceItem removeTextCodeUse = new DlgComboChoiceItem("Remove and Use/Edit existing", "RemoveUseEditExisting");
                listItems.Add(removeTextCodeUse);
            }

            if (AppCtrlLocator.AppCtrl.CommonDlg.ShowDlgComboChoice("Select action", listItems, itemSelected, out itemCell) != CommonDlgResult.Ok)
                return false;

            // The chosen item's Object holds the tag string, which is compared case-sensitively.
            if ( (itemCell.Object.ToString()).Equals("CreateNew"))
            {
                action = DlgEditTranslatedTextCodeAction.Create;
                return true;
            }

            if ((itemCell.Object.ToString()).Equals("UseEditExisting"))
            {
                action = DlgEditTranslatedTextCodeAction.Edit;
                // A label without a code must pick one before the edit, while a label with a code
                // edits its current one.
                if (string.IsNullOrEmpty(uiLabel.TextCodeId))
                    selectTextCode = true;
                return true;
            }

            // RemoveCreateNew gives the same Create action as CreateNew.
            if ((itemCell.Object.ToString()).Equals("RemoveCreateNew"))
            {
                action = DlgEditTranslatedTextCodeAction.Create;
                return true;
            }

            // RemoveUseEditExisting always asks for an existing code before the edit, whatever the
            // label holds.
            if ((itemCell.Object.ToString()).Equals("RemoveUseEditExisting"))
            {
                action = DlgEditTranslatedTextCodeAction.Edit;
                selectTextCode = true;
                return true;
            }

            // Reached only by a tag that none of the four checks matched.
            return false;
        }

        /// <summary>
        /// Lists every text code of the application with its text in the given language, and
        /// returns the picked code together with its translation in that language.
        /// </summary>
        bool UserSelectTextCode(LanguageCode languageCode, out TextCode textCode, out TranslatedTextCode translatedTextCode)
        {
            textCode = null;
            translatedTextCode = null;

            DlgComboChoiceItem itemCell;
            List<DlgComboChoiceItem> listItems = new List<DlgComboChoiceItem>();

            // The loop reuses translatedTextCode as scratch for each item's text; only the lookup
            // made after the choice is returned.
            List<TextCode> existingTextCodes = _prirevelEditorCore.PrirevelReposit.BinMgr.GetListTextCode(_application).ToList();
            foreach(var textCodeL in existingTextCodes)
            {
                translatedTextCode = _prirevelEditorCore.PrirevelReposit.BinMgr.FindTranslatedTextByTextCodeAndLangCode(_application, textCodeL.Id, languageCode);
                // A text code with no translation in this language is listed with an empty text.
                DlgComboChoiceItem cell = new DlgComboChoiceItem(textCodeL.Code + " - " + translatedTextCode?.Text, textCodeL);
                listItems.Add(cell);
            }

            // No item is preselected; cancelling returns false.
            if (AppCtrlLocator.AppCtrl.CommonDlg.ShowDlgComboChoice("Select TextCode", listItems, null, out itemCell) != CommonDlgResult.Ok)
                return false;

            textCode = (TextCode)itemCell.Object;
            // This may be null when the picked code has no translation in this language.
            translatedTextCode = _prirevelEditorCore.PrirevelReposit.BinMgr.FindTranslatedTextByTextCodeAndLangCode(_application, textCode.Id, languageCode);

            return true;
        }
        #endregion
        #endregion

    }
}
