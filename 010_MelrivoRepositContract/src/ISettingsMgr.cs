using System.Collections.Generic;
using Melrivo.DataModel;

namespace Melrivo.Reposit.Contract
{
    /// <summary>
    /// Language codes of the store.
    /// </summary>
    public interface ISettingsMgr
    {
        bool SaveLanguageCode(LanguageCode languageCode);
        LanguageCode GetLanguageCodeNotSet();
        LanguageCode FindLanguageCodeById(string langCodeId);
        LanguageCode FindLanguageCodeByCode(string langCode);
        IEnumerable<LanguageCode> ListLanguageCode();
    }
}
