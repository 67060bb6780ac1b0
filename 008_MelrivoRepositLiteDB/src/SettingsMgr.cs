/*
 * Reads and stores language codes through the LiteDB engine held by the shared CoreSystem. One
 * stored code matches DataModelDef.LanguageCodeNotSet and serves as a "not set" entry. It is
 * fetched on its own and left out of the general list.
 */
using Melrivo.DataModel;
using Melrivo.Reposit.Contract;
using LiteDB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melrivo.Reposit.LiteDB
{
    public class SettingsMgr : ISettingsMgr
    {
        private CoreSystem _coreSystem;
        /// <summary>
        /// Copied once per instance from DataModelDef and used by both the "not set" lookup and the
        /// list filter.
        /// </summary>
        private string _languageCodeNotSet = DataModelDef.LanguageCodeNotSet;
        public SettingsMgr(CoreSystem coreSystem)
        {
            _coreSystem = coreSystem;
        }
        public LanguageCode FindLanguageCodeByCode(string langCode)
        {
            var query = _coreSystem.DBEngine.Query<LanguageCode>();
            return query.Where(lc => lc.Code.Equals(langCode)).FirstOrDefault();
        }
        public LanguageCode FindLanguageCodeById(string langCodeId)
        {
            var query = _coreSystem.DBEngine.Query<LanguageCode>();
            return query.Where(lc => lc.Id.Equals(langCodeId)).FirstOrDefault();
        }
        public LanguageCode GetLanguageCodeNotSet()
        {
            var query = _coreSystem.DBEngine.Query<LanguageCode>().Where(lcw => lcw.Code.Equals(_languageCodeNotSet));
            var   langCode = query.FirstOrDefault();
            // Returns null when no record with the "not set" code has been saved.
            if (langCode == null)
                return null;
            return langCode;
        }
        public IEnumerable<LanguageCode> ListLanguageCode()
        {
            // Every language except the "not set" entry, read into memory.
            return _coreSystem.DBEngine.Query<LanguageCode>().Where(lcw => !lcw.Code.Equals(_languageCodeNotSet)).ToList();
        }
        public bool SaveLanguageCode(LanguageCode languageCode)
        {
            try
            {
                // Saving gives each call a new Id, so saving the same object again inserts another
                // record.
                languageCode.Id = ObjectId.NewObjectId().ToString();
                _coreSystem.DBEngine.Insert<LanguageCode>(languageCode);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
