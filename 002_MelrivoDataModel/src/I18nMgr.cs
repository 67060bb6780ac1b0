/*
 * Tracks the language codes an application uses, the ids of their translated text sets, a
 * placeholder "not set" language and a default language. SetLangNotSetTranslatedTextCode must run
 * first, because AddLangTranslatedTextCode rejects everything while LanguageCodeNotSetId is null.
 * ReplaceLangCodeNotSet later swaps the placeholder for a real language.
 */
using System.Collections.Generic;
using System.Linq;


namespace Melrivo.DataModel
{
    public class I18nMgr
    {
        private string _defaultLanguageCodeId;

        public I18nMgr()
        {
            ListLanguageCodeId = new List<string>();
            ListLangTranslatedTextCodeId = new List<string>();
            LanguageCodeNotSetId = null;
            DefaultLanguageCodeId = null;
            IsMultiLanguage = false;
        }

        public string LanguageCodeNotSetId { get; set; }

        public string DefaultLanguageCodeId { get
            {
                return _defaultLanguageCodeId;
            }
            // IsMultiLanguage is recomputed only here. It is true when the new default is non-null
            // and differs from the current placeholder. For example, with placeholder "A", setting
            // the default to "A" gives false and setting it to "B" gives true.
            set
            {
                _defaultLanguageCodeId = value;
                if (_defaultLanguageCodeId == null)
                {
                    IsMultiLanguage = false;
                    return;
                }

                if (_defaultLanguageCodeId == LanguageCodeNotSetId) IsMultiLanguage = false;
                else IsMultiLanguage = true;
            }
        }

        /// <summary>
        /// Open a door if the user wants to make "multi-lang app", so he has 2 languages at least.
        /// MUST BE implemented on the behavior of the UIShell, since only the UIShell will be able to "understand" multi-lang behavior.
        /// </summary>
        /// DefaultLanguageCodeId is set with SetLangNotSetTranslatedTextCode or DefaultLanguageCodeId instance variable.
        public bool IsMultiLanguage { get; private set; }

        public List<string> ListLanguageCodeId { get; private set; }
        public List<string> ListLangTranslatedTextCodeId { get; private set; }
        /// <summary>
        /// The placeholder is assigned before the default, so the setter sees the two ids as equal
        /// and leaves IsMultiLanguage false.
        /// </summary>
        public bool SetLangNotSetTranslatedTextCode(LanguageCode languageCode, LangTranslatedTextCode langTranslatedTextCode)
        {
            LanguageCodeNotSetId = languageCode.Id;
            DefaultLanguageCodeId = languageCode.Id;
            return AddLangTranslatedTextCode(languageCode, langTranslatedTextCode);
        }

        /// <summary>
        /// Does nothing unless the placeholder is listed. The new id is added only if it is absent,
        /// the default follows only if it still equals the placeholder, and the translated set ids
        /// are left untouched.
        /// </summary>
        public void ReplaceLangCodeNotSet(LanguageCode languageCode)
        {
            if (ListLanguageCodeId.Where(lcid => lcid.Equals(LanguageCodeNotSetId)).FirstOrDefault() == null) return;

            ListLanguageCodeId.Remove(LanguageCodeNotSetId);
            if (!ListLanguageCodeId.Contains(languageCode.Id))
                ListLanguageCodeId.Add(languageCode.Id);

            if (DefaultLanguageCodeId.Equals(LanguageCodeNotSetId))
                DefaultLanguageCodeId = languageCode.Id;
        }

        /// <summary>
        /// Returns false and changes nothing when no placeholder exists, when the text set belongs
        /// to another language, or when that language is already listed. Each language is therefore
        /// listed at most once.
        /// </summary>
        public bool AddLangTranslatedTextCode(LanguageCode languageCode, LangTranslatedTextCode langTranslatedTextCode)
        {
            if (LanguageCodeNotSetId == null) return false;
            if (!languageCode.Id.Equals(langTranslatedTextCode.LanguageCodeId)) return false;
            if (ListLanguageCodeId.Where(id => id.Equals(langTranslatedTextCode.LanguageCodeId)).FirstOrDefault() != null) return false;
 
            ListLanguageCodeId.Add(languageCode.Id);
            ListLangTranslatedTextCodeId.Add(langTranslatedTextCode.Id);
            return true;
        }
    }
}
