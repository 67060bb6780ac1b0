/*
 * Manages an application's languages and its text codes, which are the keys under which each
 * language stores a translated string. Each language is tied to a LangTranslatedTextCode that
 * holds the ids of its TranslatedTextCode entries, and each entry links a TextCode to a text.
 * Language codes are looked up through the repository's SettingsMgr, while application data is
 * read and saved through BinMgr. New codes and translations are built by the helper.
 * CreateTextCodeAndTranslatedText also writes new text into the default language's container, and
 * GetCountMissingTranslatedTextForLanguageCode counts other languages against that container.
 */
using Melrivo.DataModel;
using Melrivo.Reposit.Contract;
using System;
using System.Linq;

namespace Melrivo.Editor.Core
{
    public class I18nCore
    {
        /// <summary>
        /// Every lookup and save goes through this repository, with SettingsMgr for LanguageCode
        /// records and BinMgr for the application's own data.
        /// </summary>
        private IPrirevelReposit _prirevelReposit;
        /// <summary>
        /// Builds the new TextCode and TranslatedTextCode objects when codes or translations are
        /// created.
        /// </summary>
        public EditorBuilderHelper _helper;

        public I18nCore(IPrirevelReposit prirevelReposit, EditorBuilderHelper helper)
        {
            _prirevelReposit = prirevelReposit;
            _helper = helper;
        }

        /// <summary>
        /// This only works on an application that is not multi-language, and returns null
        /// otherwise. The container stored under the current default language id is relabelled with
        /// the new language and saved. Then the application's unset language code is replaced, and
        /// the application is saved last.
        /// </summary>
        public LangTranslatedTextCode SetFirstLanguageToApplication(Application application, LanguageCode newLanguageCode)
        {
            if (application.I18nMgr.IsMultiLanguage) return null;

            var languageCode = _prirevelReposit.SettingsMgr.FindLanguageCodeById(application.I18nMgr.DefaultLanguageCodeId);
            var langTranslatedTextCode = _prirevelReposit.BinMgr.FindLangTranslatedTextCodeByLanguageCode(application, languageCode);
            langTranslatedTextCode.ChangeLanguageCode(newLanguageCode);
            _prirevelReposit.BinMgr.UpdateLangTranslatedTextCode(langTranslatedTextCode);
            application.I18nMgr.ReplaceLangCodeNotSet(newLanguageCode);
            _prirevelReposit.BinMgr.UpdateApplication(application);
            return langTranslatedTextCode;
        }

        /// <summary>
        /// This only works on a multi-language application, and returns null otherwise. It adds an
        /// empty container for the language, saves that container, then attaches it to the
        /// application and saves the application.
        /// </summary>
        public LangTranslatedTextCode AddLanguageToApplication(Application application, LanguageCode languageCode)
        {
            if (!application.I18nMgr.IsMultiLanguage) return null;

            var langTranslatedTextCode = new LangTranslatedTextCode();
            langTranslatedTextCode.ApplicationId = application.Id;
            langTranslatedTextCode.LanguageCodeId = languageCode.Id;

            _prirevelReposit.BinMgr.SaveLangTranslatedTextCode(langTranslatedTextCode);
            application.I18nMgr.AddLangTranslatedTextCode(languageCode, langTranslatedTextCode);
            _prirevelReposit.BinMgr.UpdateApplication(application);

            return langTranslatedTextCode;
        }

        /// <summary>
        /// Undoes AddLanguageToApplication: the language and its LangTranslatedTextCode leave the
        /// application's lists and the application is saved. The default language is not an added
        /// one and stays.
        /// </summary>
        public Boolean RemoveLanguageFromApplication(Application application, LanguageCode languageCode)
        {
            // Asking to remove the default language returns false and changes nothing.
            if (languageCode.Id.Equals(application.I18nMgr.DefaultLanguageCodeId)) return false;

            application.I18nMgr.ListLanguageCodeId.Remove(languageCode.Id);
            // Every remaining container id is looked up so its language can be read. Only
            // containers whose LanguageCodeId matches are dropped from the list, and other
            // languages keep theirs.
            application.I18nMgr.ListLangTranslatedTextCodeId.RemoveAll(id => _prirevelReposit.BinMgr.FindLangTranslatedTextCodeById(application, id).LanguageCodeId.Equals(languageCode.Id));
            _prirevelReposit.BinMgr.UpdateApplication(application);
            return true;
        }

        /// <summary>
        /// If the application has exactly one language, the default is left as it is. In every path
        /// true is returned, and the application is saved only when the default actually changes.
        /// </summary>
        public Boolean ChangeDefaultLanguageCode(Application application, LanguageCode languageCode, Boolean selectIt)
        {
            if (application.I18nMgr.ListLanguageCodeId.Count() == 1) return true;

            application.I18nMgr.DefaultLanguageCodeId = languageCode.Id;
            _prirevelReposit.BinMgr.UpdateApplication(application);
            return true;
        }

        // textCode uses model windows convention: Ex: This_Is_Test
        public Boolean GenerateTextCodeFromText(Application application, String translatedText, out String textCode)
        {
            // Blank or whitespace-only input returns false with textCode left empty.
            textCode = "";
            if (String.IsNullOrWhiteSpace(translatedText)) return false;

            // Remove all spaces before and after
            translatedText = translatedText.Trim();

            Int32 index = -1;
            // The seed can be any non-space character, so that a leading symbol still becomes "_".
            // Only spaces, letters and digits update it.
            Char _lastChar = 'X';
            foreach (char c in translatedText)
            {
                index++;
                if (c == ' ')
                {
                    // Replace " " with "_"
                    if (_lastChar == ' ') continue;
                    textCode += "_";
                    _lastChar = c;
                    continue;
                }
                if (Char.IsLetterOrDigit(c))
                {
                    textCode += c;
                    _lastChar = c;
                    continue;
                }

                // Replace all other chars with "_", except after a space
                if (_lastChar == ' ') continue;
                textCode += "_";
            }

            // The loop first tries the bare code, then adds suffixes _1, _2 and so on until the
            // repository finds no TextCode with that code. If base through _1001 are all taken, it
            // returns false, and textCode keeps the unsuffixed text.
            Int32 unavailableCodesCount = -1;
            while (true)
            {
                unavailableCodesCount++;

                if (unavailableCodesCount == 0)
                {
                    if (_prirevelReposit.BinMgr.FindTextCodeByTextCode(application, textCode) == null) break;
                }
                else
                {
                    if (_prirevelReposit.BinMgr.FindTextCodeByTextCode(application, textCode + "_" + unavailableCodesCount.ToString()) == null) break;
                }
                if (unavailableCodesCount > 1000) return false;
            }

            // Example: if "Hello_World" is taken and "Hello_World_1" is free, the loop stops at 1
            // and the result is "Hello_World_1".
            if (unavailableCodesCount > 0) textCode += "_" + unavailableCodesCount.ToString();

            return true;
        }

        /// <summary>
        /// Each language container first drops its translation of this code, and only then is the
        /// TextCode itself removed from the repository. The method always returns true.
        /// </summary>
        public Boolean DeleteTextCode(Application application, TextCode textCode)
        {
            // Remove TextCode from LangTranslatedTextCode
            foreach (String ltCodeId in application.I18nMgr.ListLangTranslatedTextCodeId)
            {
                var ltCode = _prirevelReposit.BinMgr.FindLangTranslatedTextCodeById(application, ltCodeId);
                RemoveTextCodeFromLangTranslatedTextCode(application, ltCode, textCode);
            }

            _prirevelReposit.BinMgr.RemoveTextCodeById(textCode.Id);
            return true;
        }

        public Boolean RemoveTextCodeFromLangTranslatedTextCode(Application application, LangTranslatedTextCode langTranslatedTextCode, TextCode textCode)
        {
            Boolean found = false;
            TranslatedTextCode translatedTextCode = null;
            // Only the first entry whose TextCodeId matches is deleted from the repository, and
            // the loop then stops.
            foreach (var ttextCodeId in langTranslatedTextCode.ListTranslatedTextCodeId)
            {
                translatedTextCode = _prirevelReposit.BinMgr.FindTranslatedTextCodeById(application, ttextCodeId);
                if (translatedTextCode.TextCodeId.Equals(textCode.Id))
                {
                    _prirevelReposit.BinMgr.RemoveTranslatedTextCodeById(ttextCodeId);
                    found = true;
                    break;
                } 
            }
            if(found)
            {
                // After the break, translatedTextCode still holds the matched entry. That entry is
                // unlinked from the container, and the container is then saved.
                langTranslatedTextCode.RemoveTranslatedTextCode(translatedTextCode);
                _prirevelReposit.BinMgr.UpdateLangTranslatedTextCode(langTranslatedTextCode);
            }

            // True is returned even when no entry matched.
            return true;
        }

        public Boolean CreateTextCodeAndTranslatedText(
            Application application, 
            LangTranslatedTextCode langTranslatedTextCode, 
            String textCode_Text,
            String translatedText_Text,
            out TextCode textCode, 
            out TranslatedTextCode translatedTextCode
        ) {
            textCode = null;
            translatedTextCode = null;

            // Attention, textCode must be a windows string format Ex: This_Is_My_TextCode
            if (!_helper.CreateTextCode(application, textCode_Text, out textCode)) return false;

            // Add translated text to the LanguageCode given
            _helper.CreateTranslatedTextCode(application, langTranslatedTextCode, textCode, translatedText_Text, out translatedTextCode);

            // If LanguageCode pass to method is not the 'Default', please get 'Default LangTranslatedTextCode'
            // In this, new LangTranslatedTextCode of 'Default' don't have TranslatedTextCode with
            // the new text just created.
            var _lc = _prirevelReposit.SettingsMgr.FindLanguageCodeById(langTranslatedTextCode.LanguageCodeId);
            // If the target container belongs to the default language, the one translation is
            // enough.
            if (_lc.Id.Equals(application.I18nMgr.DefaultLanguageCodeId)) return true;

            var _defaultLc = _prirevelReposit.SettingsMgr.FindLanguageCodeById(application.I18nMgr.DefaultLanguageCodeId);
            var dLgTTxtCode = _prirevelReposit.BinMgr.FindLangTranslatedTextCodeByLanguageCode(application, _defaultLc);
            // Otherwise the same text is also written into the default language's container. That
            // keeps the default holding a translation for every code created here, which is the
            // basis of the missing-count.
            _helper.CreateTranslatedTextCode(application, dLgTTxtCode, textCode, translatedText_Text, out _);

            return true;
        }

        public Boolean UpdateTextCodeAndTranslatedText(
            Application application,
            LangTranslatedTextCode langTranslatedTextCode,
            TextCode textCodeIn,
            TranslatedTextCode translatedTextCodeIn,
            String textCode_Text, 
            String translatedText_Text,
            out TranslatedTextCode translatedTextCode
        ) {
            // A code already used by another TextCode is refused and false is returned; the
            // translation is updated all the same.
            translatedTextCode = null;

            // Update the TextCode
            Boolean textCodeUpdated = UpdateTextCode(application, textCodeIn, textCode_Text);

            // translatedTextCodeIn can be null when the translate does not
            // exists yet
            if (translatedTextCodeIn == null)
            {
                // With no existing translation, a new entry is created in the given container for
                // the existing TextCode.
                _helper.CreateTranslatedTextCode(application, langTranslatedTextCode, textCodeIn, translatedText_Text, out translatedTextCode);
            }
            else
            {
                // An existing translation is changed in place, and the same object is handed back.
                UpdateTranslatedTextCode(application, translatedTextCodeIn, translatedText_Text);
                translatedTextCode = translatedTextCodeIn;
            }

            return textCodeUpdated;
        }

        public Boolean UpdateTextCode(Application application, TextCode textCode, String newCode)
        {
            // Check if code exists already
            var _code = _prirevelReposit.BinMgr.FindTextCodeByTextCode(application, newCode);
            if (_code != null)
            {
                // Finding the same TextCode under newCode is allowed, so saving a code unchanged
                // still succeeds. Finding a different TextCode under that code returns false
                // before anything is written.
                if (!_code.Id.Equals(textCode.Id)) return false;
            }

            textCode.Code = newCode;
            // The result is whatever the repository update returns.
            return _prirevelReposit.BinMgr.UpdateTextCode(application, textCode);
        }

        public Boolean UpdateTranslatedTextCode(Application application, TranslatedTextCode translatedTextCode, String newText)
        {
            translatedTextCode.Text = newText;
            return _prirevelReposit.BinMgr.UpdateTranslatedTextCode(application, translatedTextCode);
        }

        public Int32 GetCountMissingTranslatedTextForLanguageCode(Application _application, LangTranslatedTextCode langTranslatedTextCode, LanguageCode languageCode)
        {
            // langText is the DEFAULT LangTranslatedTextCode of the application
            // langTranslatedTextCode is the LangTranslatedTextCode that we want to find how many TranslatedTextCode's are missing since it was created
            if (langTranslatedTextCode.LanguageCodeId.Equals(_application.I18nMgr.DefaultLanguageCodeId)) return 0;

            var defaultLanguageCode = _prirevelReposit.SettingsMgr.FindLanguageCodeById(_application.I18nMgr.DefaultLanguageCodeId);
            var ltTextCode = _prirevelReposit.BinMgr.FindLangTranslatedTextCodeByLanguageCode(_application, defaultLanguageCode);
            // This is the default container's count minus this container's count. For example, 10
            // default entries and 7 here give 3, and the default language itself gives 0.
            return ltTextCode.ListTranslatedTextCodeId.Count() - langTranslatedTextCode.ListTranslatedTextCodeId.Count();
        }
    }
}
