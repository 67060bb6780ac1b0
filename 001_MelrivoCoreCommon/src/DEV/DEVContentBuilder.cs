/*
 * Builds one sample application, "My App", and saves it through the repository: a key/value data
 * table, three text codes with translations, and two screens whose steps hold labels, a combo box,
 * radio buttons and a text box. CreateContent calls CreateApplication_MyApp, which creates the
 * application and its first revision through BuilderHelper, optionally switches it to fr-FR plus
 * en-GB, and then fills in the content. The order matters because later steps look objects up by
 * name: the data table and text codes must be saved before the steps that reference them are
 * built. Each new object is saved first, and its owner is updated afterwards.
 */
using System;
using System.Linq;
using Melrivo.DataModel;
using static Melrivo.DataModel.DataModelDef;
using Melrivo.Reposit.Contract;

namespace Melrivo.Core.Common.DEV
{
    public class DEVContentBuilder
    {
        /// <summary>
        /// Repository shared with BuilderHelper, so both read and write the same store.
        /// </summary>
        private IPrirevelReposit _prirevelReposit;
        private BuilderHelper _builderHelper;

        public DEVContentBuilder(IPrirevelReposit prirevelReposit)
        {
            _prirevelReposit = prirevelReposit;

            // The helper gets the same repository instance, so objects it creates are visible to
            // the lookups made here.
            _builderHelper = new BuilderHelper(_prirevelReposit);
        }

        public void CreateContent()
        {
            // application #1
            Application application;
            ApplicationRev appRev;
            // Hard-coded to false, so the content is built in the single default language and the
            // en-GB translations are never added from this entry point.
            bool setMultiLanguage = false;
            CreateApplication_MyApp(setMultiLanguage, out application, out appRev);
        }

        /// <summary>
        /// Returns the result of CreateApplicationContent_MyApp, which is always true in this code;
        /// app and appRev are set before any content is added.
        /// </summary>
        public bool CreateApplication_MyApp(bool setMultiLanguage, out Application app, out ApplicationRev appRev)
        {
            _builderHelper.CreateApplicationAndFirstRev("My App", out app, out appRev);
            // Languages must be set before content is built, because
            // CreateApplicationTextCodeAndText checks IsMultiLanguage to decide whether to write
            // en-GB texts.
            if (setMultiLanguage)
                SetApplicationMultiLanguages(app);
            return CreateApplicationContent_MyApp(app, appRev);
        }

        public void SetApplicationMultiLanguages(Application app)
        {
            LanguageCode languageCodeFrFr =
                _prirevelReposit.SettingsMgr.FindLanguageCodeByCode("fr-FR");
            // Turns the existing default language into fr-FR instead of adding a new language;
            // this returns null and changes nothing if the application is already multi-language.
            SetFirstLanguageToApplication(app, languageCodeFrFr);
            LanguageCode languageCodeEnGb =
                _prirevelReposit.SettingsMgr.FindLanguageCodeByCode("en-GB");
            // Only succeeds if the application reports IsMultiLanguage at this point; otherwise it
            // returns null and en-GB is not added.
            AddLanguageToApplication(app, languageCodeEnGb);
        }

        /// <summary>
        /// Model lookups use the built-in enum names as strings, so a renamed enum member or
        /// missing built-in model would give the lookups a different name to search for.
        /// </summary>
        public bool CreateApplicationContent_MyApp(Application application, ApplicationRev appRev)
        {
            // Must run before CreateScreenStart, whose first step finds the "OuiNonSaisPas" table
            // by name.
            CreateApplicationData(application);
            // screen models
            ScreenModel screenModelStd = _prirevelReposit.ModelsMgr.FindScreenModelByName(ScreenModelType.BuiltIn_Standard.ToString());
            // screen chain models
            ScreenChainModel screenChainModelStart = _prirevelReposit.ModelsMgr.FindScreenChainModelByName(ScreenChainModelType.BuiltIn_NextAbort.ToString());
            ScreenChainModel screenChainModelEndSuccess = _prirevelReposit.ModelsMgr.FindScreenChainModelByName(ScreenChainModelType.BuiltIn_PrevEnd.ToString());
            // step models
            StepModel stepModelGrid2Col1Line = _prirevelReposit.ModelsMgr.FindStepModelByName(StepModelType.BuiltIn_2Col_Left_SmallRight.ToString());

            // Must run before the screens are built, because each label resolves its TextCodeId by
            // looking up the code string saved here.
            CreateApplicationTextCodeAndText(application);
            // The start screen uses the chain model with Next/Abort and is placed at position 0;
            // screen #2 uses Prev/End at position 1.
            CreateScreenStart(application, screenModelStd, screenChainModelStart, stepModelGrid2Col1Line, appRev);
            CreateScreen2(application, screenModelStd, screenChainModelEndSuccess, stepModelGrid2Col1Line, appRev);

            return true;
        }

        /// <summary>
        /// Creates a two-column string table with three rows whose Key and Value match except for
        /// the last row (key "NeSaisPas", value "Ne sais pas").
        /// </summary>
        private void CreateApplicationData(Application application)
        {
            // data table
            DataTable dataTable = new DataTable();
            dataTable.Name = "OuiNonSaisPas";
            dataTable.ApplicationId = application.Id;
            // The table is saved before it is added to the application and before columns are
            // created, so that later helper calls can work with a stored table.
            _prirevelReposit.BinMgr.SaveDataObjectStruct(dataTable);
            application.AddData(dataTable);
            // column "Key"
            _builderHelper.CreateDataTableColumnString(application, dataTable, "Key");
            // column "Value"
            _builderHelper.CreateDataTableColumnString(application, dataTable, "Value");
            // row "Oui"
            DataTableRow row = _builderHelper.CreateDataTableRowWithCells(dataTable);
            // Cells are set by column name, so the "Key" and "Value" columns must already exist on
            // the table.
            _builderHelper.SetDataTableRowValue(dataTable, row, "Key", "Oui");
            _builderHelper.SetDataTableRowValue(dataTable, row, "Value", "Oui");
            // Each row is saved right after its cells are filled; the application itself is
            // updated once at the end.
            _prirevelReposit.BinMgr.UpdateDataTableRow(row);
            // row "Non"
            row = _builderHelper.CreateDataTableRowWithCells(dataTable);
            _builderHelper.SetDataTableRowValue(dataTable, row, "Key", "Non");
            _builderHelper.SetDataTableRowValue(dataTable, row, "Value", "Non");
            _prirevelReposit.BinMgr.UpdateDataTableRow(row);
            // row "Ne sais pas"
            row = _builderHelper.CreateDataTableRowWithCells(dataTable);
            _builderHelper.SetDataTableRowValue(dataTable, row, "Key", "NeSaisPas");
            _builderHelper.SetDataTableRowValue(dataTable, row, "Value", "Ne sais pas");
            _prirevelReposit.BinMgr.UpdateDataTableRow(row);
            _prirevelReposit.BinMgr.UpdateApplication(application);
        }

        private void CreateApplicationTextCodeAndText(Application application)
        {
            // Takes the first translated-text container listed for the application as the default
            // language; First() throws if the list is empty.
            LangTranslatedTextCode defaultLangTTC =
                _prirevelReposit.BinMgr.FindLangTranslatedTextCodeById(application,
                    application.I18nMgr.ListLangTranslatedTextCodeId.First());
            // text codes "data" and their translated text code for default lang code
            TranslatedTextCode translatedTextCode;
            TextCode textCode1;
            // The code string given here is the key that the step builders later pass to
            // FindTextCodeByTextCode.
            _builderHelper.CreateTextCode(application, "Aimez_vous_les_chiens", out textCode1);
            _builderHelper.CreateTranslatedTextCode(application, defaultLangTTC, textCode1,
                "Aimez-vous les chiens?", out translatedTextCode);
            TextCode textCode2;
            _builderHelper.CreateTextCode(application, "Définir_votre_catégorie", out textCode2);
            _builderHelper.CreateTranslatedTextCode(application, defaultLangTTC, textCode2,
                "Définir votre catégorie:", out translatedTextCode);
            TextCode textCode3;
            _builderHelper.CreateTextCode(application, "Veuillez_saisir_votre_nom", out textCode3);
            _builderHelper.CreateTranslatedTextCode(application, defaultLangTTC, textCode3,
                "Veuillez saisir votre nom:", out translatedTextCode);
            // translated text code
            if (application.I18nMgr.IsMultiLanguage)
            {
                // Only textCode1 and textCode2 receive en-GB texts in this branch; textCode3 keeps
                // its default-language text only.
                LanguageCode languageCodeEnGb =
                    _prirevelReposit.SettingsMgr.FindLanguageCodeByCode("en-GB");
                LangTranslatedTextCode langttcEnGb =
                    _prirevelReposit.BinMgr.FindLangTranslatedTextCodeByLanguageCode(application, languageCodeEnGb);
                _builderHelper.CreateTranslatedTextCode(application, langttcEnGb, textCode1,
                "Do you love dogs?", out translatedTextCode);
                _builderHelper.CreateTranslatedTextCode(application, langttcEnGb, textCode2,
                    "Define your category:", out translatedTextCode);
            }
        }

        private void CreateScreenStart(Application application, ScreenModel screenModel,
            ScreenChainModel screenChainModel, StepModel stepModelGrid2Col1Line, ApplicationRev appRev)
        {
            // The screen is linked to appRev with order index 0, so it is the first screen of the
            // revision.
            Screen screen = _builderHelper.CreateScreenWithScreenChain(application, screenModel, screenChainModel,
                appRev, "start", 0);
            CreateScreenStart_step1(application, stepModelGrid2Col1Line, screen);
            CreateScreenStart_step2(application, stepModelGrid2Col1Line, screen);
        }

        private void CreateScreenStart_step1(Application application, StepModel stepModel, Screen screen)
        {
            // Step order index 0 puts this step first in the screen; the placement names "Left"
            // and "Right" passed below must match zones of the step model.
            Step step = _builderHelper.CreateStep(application, stepModel, "scr1-step1", screen, 0);
            // first component: label1
            UILabel label = new UILabel("lbQuestAimerChiens");
            // Reading .Id directly assumes the text code was already created by
            // CreateApplicationTextCodeAndText.
            label.TextCodeId = _prirevelReposit.BinMgr.FindTextCodeByTextCode(application, "Aimez_vous_les_chiens").Id;
            label.ExportIt = true;
            _builderHelper.AddComponentToStep(step, stepModel, label, "Left");
            // second component: combobox to choose OuiNonSaisPas
            DataTable dataTable = _prirevelReposit.BinMgr.FindDataTableByName(application, "OuiNonSaisPas");
            // Binds the combo box to the "Value" column, so the displayed choices are the Value
            // cells; FirstOrDefault gives null if no such column exists.
            DataTableColumnBase dataTableColumn =
                dataTable.ListColumn.Where(c => c.Name.Equals("Value")).FirstOrDefault();
            UIComboBox uiComboBox = new UIComboBox("cbbOuiNonNeSaisPas", dataTable, dataTableColumn);
            uiComboBox.ExportIt = true;
            _builderHelper.AddComponentToStep(step, stepModel, uiComboBox, "Right");
            // after adding component, we have to save step
            _prirevelReposit.BinMgr.UpdateStep(step);
        }
        
        private void CreateScreenStart_step2(Application application, StepModel stepModelGrid2Col1Line, Screen screen)
        {
            Step step = _builderHelper.CreateStep(application, stepModelGrid2Col1Line, "scr1-step2", screen, 1);
            // Sets the "Right" zone to horizontal before the two radio buttons are added to it.
            _builderHelper.SetUIContainerOrientation(step.UIContainer, "Right", UIOrientation.Horizontal);
            UILabel label = new UILabel("lbDefinirCategorie");
            label.TextCodeId = _prirevelReposit.BinMgr.FindTextCodeByTextCode(application, "Définir_votre_catégorie").Id;
            label.ExportIt = true;
            _builderHelper.AddComponentToStep(step, stepModelGrid2Col1Line, label, "Left");
            // Both radio buttons share GroupName "Categorie" so they form one choice group, with
            // "Riche" checked at start.
            UIRadioButton rdbRiche = new UIRadioButton("rdbRiche");
            rdbRiche.IsChecked = true;
            rdbRiche.ExportIt = true;
            rdbRiche.Text = "Riche";
            rdbRiche.GroupName = "Categorie";
            _builderHelper.AddComponentToStep(step, stepModelGrid2Col1Line, rdbRiche, "Right");
            UIRadioButton rdbPauvre = new UIRadioButton("rdbPauvre");
            rdbPauvre.IsChecked = false;
            rdbPauvre.ExportIt = true;
            rdbPauvre.Text = "Pauvre";
            rdbPauvre.GroupName = "Categorie";
            _builderHelper.AddComponentToStep(step, stepModelGrid2Col1Line, rdbPauvre, "Right");
            _prirevelReposit.BinMgr.UpdateStep(step);
        }
        
        private void CreateScreen2(Application application, ScreenModel screenModelStd,
            ScreenChainModel screenChainModel, StepModel stepModelGrid2Col1Line, ApplicationRev appRev)
        {
            // Order index 1 places this screen after the start screen in the same revision.
            Screen screen = _builderHelper.CreateScreenWithScreenChain(application, screenModelStd, screenChainModel,
                appRev, "screen #2", 1);
            CreateScreen2_step1(application, stepModelGrid2Col1Line, screen);
        }

        private void CreateScreen2_step1(Application application, StepModel stepModelGrid2Col1Line, Screen screen)
        {
            // The only step of screen #2, at index 0, pairing a name prompt on the left with a
            // text box on the right.
            Step step = _builderHelper.CreateStep(application, stepModelGrid2Col1Line, "scr2-step1", screen, 0);
            //  first component: label
            UILabel label = new UILabel("lbSaisirNom");
            label.TextCodeId = _prirevelReposit.BinMgr.FindTextCodeByTextCode(application, "Veuillez_saisir_votre_nom").Id;
            label.ExportIt = true;
            _builderHelper.AddComponentToStep(step, stepModelGrid2Col1Line, label, "Left");
            //  second component: textbox
            UITextBox textBox = new UITextBox("tbUserName");
            textBox.ExportIt = true;
            _builderHelper.AddComponentToStep(step, stepModelGrid2Col1Line, textBox, "Right");
            _prirevelReposit.BinMgr.UpdateStep(step);
        }

        /// <summary>
        /// Reuses the current default language's translation container and reassigns it to
        /// newLanguageCode, so texts already stored in it now count as that language.
        /// </summary>
        public LangTranslatedTextCode SetFirstLanguageToApplication(Application application,
            LanguageCode newLanguageCode)
        {
            // I18n impossible if we have already multilanguage
            if (application.I18nMgr.IsMultiLanguage)
                return null;
            // default language
            LanguageCode languageCodeDefault =
                _prirevelReposit.SettingsMgr.FindLanguageCodeById(application.I18nMgr.DefaultLanguageCodeId);
            // default language translated text code 
            LangTranslatedTextCode langttcOldDefault =
                _prirevelReposit.BinMgr.FindLangTranslatedTextCodeByLanguageCode(application, languageCodeDefault);
            // The container's new language is saved before the application's language settings are
            // updated.
            langttcOldDefault.ChangeLanguageCode(newLanguageCode);
            _prirevelReposit.BinMgr.UpdateLangTranslatedTextCode(langttcOldDefault);
            // Updates the application's language record with the new code, then saves the
            // application.
            application.I18nMgr.ReplaceLangCodeNotSet(newLanguageCode);
            _prirevelReposit.BinMgr.UpdateApplication(application);
            return langttcOldDefault;
        }

        public LangTranslatedTextCode AddLanguageToApplication(Application application, LanguageCode languageCode)
        {
            // I18n possible only if we already have multilanguage
            if (! application.I18nMgr.IsMultiLanguage)
                return null;
            // A new, empty translation container for languageCode; texts for it are added later
            // with CreateTranslatedTextCode.
            LangTranslatedTextCode langTranslatedTextCode = new LangTranslatedTextCode();
            langTranslatedTextCode.ApplicationId = application.Id;
            langTranslatedTextCode.LanguageCodeId = languageCode.Id;
            // The container is saved before it is registered on the application, and the
            // application is saved last.
            _prirevelReposit.BinMgr.SaveLangTranslatedTextCode(langTranslatedTextCode);
            application.I18nMgr.AddLangTranslatedTextCode(languageCode, langTranslatedTextCode);
            _prirevelReposit.BinMgr.UpdateApplication(application);
            return langTranslatedTextCode;
        }
    }
}
