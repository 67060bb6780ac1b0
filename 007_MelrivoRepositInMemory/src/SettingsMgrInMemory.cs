/*
 * Keeps language codes in one in-memory list and accepts each Code only once. The entry whose Code
 * equals DataModelDef.LanguageCodeNotSet acts as a placeholder: ListLanguageCode hides it, and
 * GetLanguageCodeNotSet returns it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrivo.Reposit.Contract;
using Melrivo.DataModel;

namespace Melrivo.Reposit.InMemory
{
    public class SettingsMgrInMemory : ISettingsMgr
    {
        private List<LanguageCode> _listLanguageCode;

        public SettingsMgrInMemory()
        {
            _listLanguageCode = new List<LanguageCode>();
        }

        public bool SaveLanguageCode(LanguageCode languageCode)
        {
            // Rejects with false, storing nothing, either a code already present (compared
            // case-sensitively) or an object that already has an Id. Only a new, unsaved code gets
            // an Id and is added.
            if (_listLanguageCode.Where(lc => lc.Code.Equals(languageCode.Code)).FirstOrDefault() != null)
                return false;
            else if (languageCode.Id != null)
                return false;
            else
            {
                languageCode.Id = Guid.NewGuid().ToString();
                _listLanguageCode.Add(languageCode);
            }
            return true;
        }

        public LanguageCode GetLanguageCodeNotSet()
        {
            // Returns null until the placeholder code has been saved.
            return _listLanguageCode.Where(lc => lc.Code.Equals(DataModelDef.LanguageCodeNotSet)).FirstOrDefault();
        }

        public LanguageCode FindLanguageCodeById(string langCodeId)
        {
            return _listLanguageCode.Where(lc => lc.Id.Equals(langCodeId)).FirstOrDefault();
        }

        public LanguageCode FindLanguageCodeByCode(string langCode)
        {
            return _listLanguageCode.Where(lc => lc.Code.Equals(langCode)).FirstOrDefault();
        }

        public IEnumerable<LanguageCode> ListLanguageCode()
        {
            // This is a deferred query, so codes saved later appear when it is enumerated.
            return _listLanguageCode.Where(lc => !lc.Code.Equals(DataModelDef.LanguageCodeNotSet));
        }
    }
}
