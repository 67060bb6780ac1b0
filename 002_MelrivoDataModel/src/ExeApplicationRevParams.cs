/*
 * Parameters chosen for an application run; each object-valued property also copies its Id into
 * the matching string property when set.
 */
namespace Melrivo.DataModel
{
    public class ExeApplicationRevParams
    {
        public string Id { get; set; }
        public string ExeApplicationRevId { get; set; }
        public string Name { get; set; }

        public string SelectedLanguageCodeId { get; set; }
        private LanguageCode _selectedLanguageCode;
        public LanguageCode SelectedLanguageCode 
        {
            get { return _selectedLanguageCode; }
            set 
            {
                _selectedLanguageCode = value;
                // Setting null throws NullReferenceException, because Id is read from the new
                // value.
                SelectedLanguageCodeId = _selectedLanguageCode.Id;
            }
        }

        /// <summary>
        /// Assigning this Id directly leaves the object property below unchanged.
        /// </summary>
        public string SelectedLangTranslatedTextCodeId { get; set; }
        private LangTranslatedTextCode _selectedLangTranslatedTextCode ;
        public LangTranslatedTextCode SelectedLangTranslatedTextCode 
        {
            get { return _selectedLangTranslatedTextCode; }
            set
            {
                _selectedLangTranslatedTextCode = value;
                // Same Id copy, with the same exception on null.
                SelectedLangTranslatedTextCodeId = _selectedLangTranslatedTextCode.Id;
            }
        }

        public ExeApplicationRevParams() { }
    }
}
