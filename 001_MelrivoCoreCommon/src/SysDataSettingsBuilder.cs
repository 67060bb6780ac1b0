/*
 * Seeds the settings store with the supported language codes on first initialization, saving the
 * 'not set' entry first and then four culture codes through the repository's SettingsMgr.
 */
using Melrivo.DataModel;
using Melrivo.Reposit.Contract;

namespace Melrivo.Core.Common
{
    /// <summary>
    ///  
    ///     Create and initialize system data at first initialization
    ///  
    /// </summary>
    public class SysDataSettingsBuilder
    {
        IPrirevelReposit _prirevelReposit = null;

        public SysDataSettingsBuilder(IPrirevelReposit prirevelReposit)
        {
            _prirevelReposit = prirevelReposit;
        }

        /// <summary>
        ///  
        ///     Build the needed settings data
        ///  
        /// </summary>
        public bool Build()
        {
            // Only the language codes are built here, and true is returned regardless of what the
            // saves do.
            BuildAllLangageCode();
            return true;
        }

        /// <summary>
        ///  
        ///     Initialize all languages
        ///  
        /// </summary>
        private void BuildAllLangageCode()
        {
            // Enregistrement des langages supportés
            _prirevelReposit.SettingsMgr.SaveLanguageCode(new LanguageCode() { Code = DataModelDef.LanguageCodeNotSet, Name = DataModelDef.LanguageCodeNotSet });
            // Codes follow the language-region culture form, such as 'fr-FR', paired with an
            // English display name; the 'not set' entry before them uses the same DataModelDef
            // value for both code and name.
            _prirevelReposit.SettingsMgr.SaveLanguageCode(new LanguageCode() { Code = "en-GB", Name = "English (United Kingdom)" });
            _prirevelReposit.SettingsMgr.SaveLanguageCode(new LanguageCode() { Code = "en-US", Name = "English (United States)" });
            _prirevelReposit.SettingsMgr.SaveLanguageCode(new LanguageCode() { Code = "fr-FR", Name = "French (France)" });
            _prirevelReposit.SettingsMgr.SaveLanguageCode(new LanguageCode() { Code = "de-DE", Name = "German (Germany)" });
        }
    }
}
