using System.Collections.Generic;

namespace Melrivo.DataModel
{
    /// <summary>
    /// Represents a language with translated texts.
    /// 
    /// So, for a language code like "FRFR" for french - france dialect, there are 
    /// as many instances of LangTranslatedTextCode as there are TextCodes; and the "code" identified
    /// by a TextCode will find back its translation.
    /// </summary>
    public class LangTranslatedTextCode
    {
        /// <summary>
        /// Holds only ids of translated texts, not the texts themselves.
        /// </summary>
        public LangTranslatedTextCode()
        {
            ListTranslatedTextCodeId = new List<string>();
        }

        public string Id { get; set; }
        public string ApplicationId { get; set; }
        public string LanguageCodeId { get; set; }

        public List<string> ListTranslatedTextCodeId { get; private set; }

        public void ChangeLanguageCode(LanguageCode languageCode)
        {
            LanguageCodeId = languageCode.Id;
        }

        public void AddTranslatedTextCode(TranslatedTextCode translatedTextCode)
        {
            // No duplicate check: adding the same translated text twice stores its id twice.
            ListTranslatedTextCodeId.Add(translatedTextCode.Id);
        }

        public void RemoveTranslatedTextCode(TranslatedTextCode translatedTextCode)
        {
            // Removes only the first matching id; an absent id is ignored.
            ListTranslatedTextCodeId.Remove(translatedTextCode.Id);
        }
    }
}
